// Stand-in for Unity's engine (UnityEngine and UnityEngine.SceneManagement): Time, Input, Screen,
// Debug, Application, PlayerPrefs kept in a plain text file, Resources and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None,
        Alpha0 = 48,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        Alpha9
    }

    public static class Input
    {
        internal static bool held;
        internal static bool down;
        internal static bool up;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is ever held in this stub, so asking about button 1 or 2 always gives
            // false; Unity reports the other mouse buttons too.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            keysDown.Clear();
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Always 1280 by 720 in this stub, unlike Unity, which reports the real window size.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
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
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whereas Unity reports the platform the player
            // actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string loadedLevelName
        {
            get { return EngineHost.SceneName; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address in this stub; Unity opens it in the system browser.
            Console.WriteLine("Opening URL: " + url);
        }

        /// <summary>Saves the preferences and ends the host's run after the current command.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            EngineHost.RequestLoad(name, -1);
        }
    }

    /// <summary>
    /// Kept in a text file, a "key=value" line each: the file that PLAYERPREFS_FILE names, else
    /// playerprefs.txt in the working folder. Read at first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                values[line.Substring(0, split)] = line.Substring(split + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text;
            int value;
            // Ints are kept as text here, so a key written by SetString reads back through GetInt
            // whenever its text parses as an integer; Unity keeps the two types apart and gives
            // the default.
            return Values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string text;
            return Values.TryGetValue(key, out text) ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Forgets what is in memory, so the next use reads the file again.</summary>
        internal static void Reload()
        {
            values = null;
        }
    }

    /// <summary>Answers with what the host registered under a path.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!assets.TryGetValue(path, out asset))
            {
                return null;
            }
            GameObject go = asset as GameObject;
            return go != null && !typeof(GameObject).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : asset as T;
        }
    }

    /// <summary>
    /// Empty in this stub, so there is no isDone or progress to poll, unlike Unity's
    /// AsyncOperation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.RequestLoad(sceneName, -1);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            EngineHost.RequestLoad(null, sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
