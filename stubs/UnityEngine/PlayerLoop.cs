// Stand-in for Unity's player loop: the host steps frames; a frame runs Start, Update, coroutines, Invoke calls and clip events.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<Coroutine> _routines = new List<Coroutine>();
        internal static int _frame;
        internal static int _depth;
        internal static bool _inFrame;

        /// <summary>
        /// One frame of dt seconds: due scene loads, then Start (once) and Update of active enabled
        /// behaviours, then coroutines, Invoke calls and clip events that are due.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time._time += dt;
            _frame++;
            SceneManager.Tick();
            _inFrame = true;
            Object[] live = Object._live.ToArray();
            foreach (Object o in live)
            {
                if (o is MonoBehaviour b && b._on && !b._started)
                {
                    b._started = true;
                    b.Call("Start");
                }
            }
            foreach (Object o in live)
            {
                if (o is MonoBehaviour b && b._on && b._started)
                    b.Call("Update");
            }
            foreach (Coroutine r in _routines.ToArray())
            {
                if (!r._done && r._frame < _frame && Due(r))
                    Advance(r);
            }
            _routines.RemoveAll(r => r._done);
            Object._live.RemoveAll(o => o._destroyed);
            _inFrame = false;
        }

        /// <summary>
        /// Steps frames of 0.05 s for that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / 0.05f - 0.001f); i > 0; i--)
                Step(0.05f);
        }

        /// <summary>
        /// Destroys every object and clears time, scenes, the PlayerPrefs cache and the signed-in user.
        /// </summary>
        public static void Reset()
        {
            Object.DestroyAll();
            _routines.Clear();
            _frame = 0;
            _depth = 0;
            _inFrame = false;
            Time._time = 0;
            Time.deltaTime = 0f;
            UnbiasedTime.paused = TimeSpan.Zero;
            SceneManager.Clear();
            PlayerPrefs._values = null;
            Social.localUser = new LocalUser();
            Application.isQuitRequested = false;
        }

        /// <summary>
        /// Runs the routine to its first yield (an inactive owner starts nothing, as in Unity).
        /// </summary>
        internal static Coroutine Start(Behaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
                return null;
            Coroutine r = new Coroutine { _owner = owner };
            r._stack.Push(routine);
            _routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void Stop(Behaviour owner)
        {
            foreach (Coroutine r in _routines)
            {
                if (r._owner == owner)
                    r._done = true;
            }
        }

        private static bool Due(Coroutine r)
        {
            if (r._wait is WaitForSeconds)
                return Time._time >= r._wake - 1e-5;
            if (r._wait is AsyncOperation op)
                return op.isDone;
            return !(r._wait is Coroutine c) || c._done;
        }

        private static void Advance(Coroutine r)
        {
            while (!r._done && r._stack.Count > 0)
            {
                IEnumerator e = r._stack.Peek();
                if (!e.MoveNext())
                    r._stack.Pop();
                else if (e.Current is IEnumerator nested)
                    r._stack.Push(nested);
                else
                {
                    r._wait = e.Current;
                    r._frame = _frame;
                    if (r._wait is WaitForSeconds w)
                        r._wake = Time._time + w._seconds;
                    return;
                }
            }
            r._done = true;
        }
    }
}
