// Stand-in for Unity's device and service classes: Application, Screen, Social, Debug, PlayerPrefs, input, time, audio and assets; used ones print a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        private static string _dataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");

        /// <summary>
        /// Set by Quit; the host reads it.
        /// </summary>
        public static bool isQuitRequested;

        /// <summary>
        /// Default: "save" under the working folder; created on use.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_dataPath);
                return _dataPath;
            }
            // Unity's persistentDataPath has no setter and depends on the platform; this stub lets
            // the host point it anywhere.
            set { _dataPath = value; }
        }

        /// <summary>
        /// Unity reports the device's language and allows no setting; this stub gives English
        /// unless the host sets another value.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url " + url);
        }

        /// <summary>
        /// Unity's Quit closes the player; this stub only raises the flag and prints.
        /// </summary>
        public static void Quit()
        {
            isQuitRequested = true;
            Console.WriteLine("quit");
        }
    }

    public enum SystemLanguage
    {
        English,
        French,
        German,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Thai,
        Turkish,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and height are read-only and come from the device; this stub gives
        /// a fixed 1080 by 1920 that the host can change.
        /// </summary>
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    public static class Social
    {
        /// <summary>
        /// Set by a test to make Authenticate answer failure.
        /// </summary>
        public static bool authenticateFails;

        public static ILocalUser localUser { get; internal set; } = new LocalUser();

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("show achievements");
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("show leaderboard");
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("report progress " + achievementID + " " + progress);
            callback?.Invoke(localUser.authenticated);
        }
    }

    /// <summary>
    /// The local player; Authenticate answers at once.
    /// </summary>
    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public string userName { get; private set; } = "";

        public string id { get; private set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            Authenticate((success, error) => callback(success));
        }

        public void Authenticate(Action<bool, string> callback)
        {
            authenticated = !Social.authenticateFails;
            if (authenticated)
            {
                userName = "Player";
                id = "local-user";
            }
            callback(authenticated, authenticated ? null : "authentication failed");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt under persistentDataPath, one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> _values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.LastIndexOf('=');
                            _values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
                        }
                    }
                }
                return _values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            Values.TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in _values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>
    /// Public fields through System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        private static JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), _options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, _options);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset of Resources/&lt;path&gt;.csv beside the program; null if there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            // Unity's Resources.Load finds assets of any type in Resources folders; this stub
            // returns only a TextAsset read from a .csv file.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) as T : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Input
    {
        /// <summary>
        /// Set by the host.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
    }

    public static class Time
    {
        internal static double _time;

        public static float deltaTime { get; internal set; }

        public static float time => (float)_time;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// Unity's PlayOneShot plays the clip; this stub prints the clip's name instead.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }

        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);

        void Authenticate(Action<bool, string> callback);

        bool authenticated { get; }
    }
}
