// Stand-in for the Unity engine: time, input, logging, application, player prefs and Resources.
// How it differs from Unity:
// - Time and Input are whatever the Host sets: a fixed frame time, and keys and the mouse button held for
//   one frame when the Host presses them.
// - Debug.Log writes to standard error only when the environment variable UNITY_LOG=1, so the screen
//   output stays clean.
// - PlayerPrefs are kept in a text file, PlayerPrefs.txt, in Application.persistentDataPath (a folder the
//   Host chooses).
// - There are no asset files: Resources.Load<GameObject> gives a blank prefab named after the path's last
//   part, Sprite and AudioClip give blank placeholders named by their path, and TextAsset reads
//   Resources/<path>.txt beside the running assembly.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97, D = 100, E, F, O = 111, Q = 113, R, S, T, W = 119, Y = 121
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static bool mouseUp;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        internal static void Clear()
        {
            keysDown.Clear();
            keysUp.Clear();
            mouseUp = false;
        }
    }

    public static class Debug
    {
        static bool Enabled
        {
            get { return Environment.GetEnvironmentVariable("UNITY_LOG") == "1"; }
        }

        public static void Log(object message)
        {
            if (Enabled)
            {
                Console.Error.WriteLine(message);
            }
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";

        public static bool isEditor
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // The Host sees the request and stops.
        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = -2; // Unity's SleepTimeout.SystemSetting
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Save();
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Forget()
        {
            values = null;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load<GameObject>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (loaded.TryGetValue(key, out Object found) && found)
            {
                return (T)found;
            }
            Object asset = null;
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                prefab.isAsset = true;
                asset = prefab;
            }
            else if (typeof(T) == typeof(Sprite))
            {
                asset = new Sprite { name = path };
            }
            else if (typeof(T) == typeof(AudioClip))
            {
                asset = new AudioClip { name = path };
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (File.Exists(file))
                {
                    asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
            }
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return (T)asset;
        }

        // Every object of the type: in the scene (active or not) and the loaded prefabs.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> all = new List<T>();
            foreach (GameObject go in World.objects)
            {
                if (go is T t)
                {
                    all.Add(t);
                }
                foreach (Component c in go.components)
                {
                    if (c is T tc)
                    {
                        all.Add(tc);
                    }
                }
            }
            return all.ToArray();
        }

        internal static void Forget()
        {
            loaded.Clear();
        }
    }
}
