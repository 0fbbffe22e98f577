// Stand-in for Unity's SceneManager: a scene is a builder the host registers under its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static List<AsyncOperation> _loading = new List<AsyncOperation>();
        private static Scene _active;

        public static void AddBuilder(string name, Action builder)
        {
            _builders[name] = builder;
        }

        public static Scene GetActiveScene()
        {
            return _active;
        }

        /// <summary>
        /// Progress rises to 0.9 over three frames and stays there until allowSceneActivation;
        /// the next frame then loads the scene and isDone turns true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { _scene = sceneName };
            _loading.Add(op);
            return op;
        }

        /// <summary>
        /// Loads at once; called from game code (a callback or a frame), at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (PlayerLoop._inFrame || PlayerLoop._depth > 0)
                _loading.Add(new AsyncOperation { _scene = sceneName, progress = 0.9f });
            else
                Activate(sceneName);
        }

        internal static void Tick()
        {
            foreach (AsyncOperation op in _loading.ToArray())
            {
                if (op.progress < 0.9f)
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    _loading.Remove(op);
                    Activate(op._scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        internal static void Clear()
        {
            _loading.Clear();
            _active = default(Scene);
        }

        /// <summary>
        /// Destroys every object of the old scene, then builds the new one (empty without a builder).
        /// </summary>
        private static void Activate(string name)
        {
            Object.DestroyAll();
            _active.name = name;
            if (_builders.TryGetValue(name, out Action build))
                build();
        }
    }
}
