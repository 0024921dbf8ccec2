// Stand-in for Unity's runtime services that the scripts call: Application (scene loading,
// platform, system language), PlayerPrefs (saved to a plain text file), Time, Screen, SleepTimeout, Input,
// Resources and GUI.Button.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public enum SystemLanguage { English, French, German, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public enum KeyCode { None, Escape }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        /// <summary>The scene is activated at the end of the first frame in which this is true.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android, where Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string loadedLevelName { get { return Engine.sceneName; } }

        /// <summary>From the process's UI culture, so LANG=ja_JP.UTF-8 gives Japanese.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>The scene named replaces the current one at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            Engine.loads.Add(op);
            return op;
        }
    }

    public static class PlayerPrefs
    {
        internal static string path;
        static Dictionary<string, int> values;

        internal static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        /// <summary>The file named by PLAYERPREFS_FILE, else PlayerPrefs.prefs in the working folder.</summary>
        internal static string Path
        {
            get { return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs"; }
        }

        internal static void Reset(string file)
        {
            path = file;
            values = null;
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int v) ? v : 0;
        }

        /// <summary>
        /// Each call rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(Path, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Only stores the number, while Unity also applies it to the device's screen dimming.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static KeyCode keyDown;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can report a press, where Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }
    }

    public static class GUI
    {
        internal static string clicked;
        internal static HashSet<string> drawn = new HashSet<string>();

        /// <summary>True in the frame that the host clicks the button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            return text == clicked;
        }
    }
}
