// Stand-in for Unity's platform services (not Unity's code): log, application, screen, time, input
// as a desktop with a mouse and no touch, PlayerPrefs in a file, layers and random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>The version that the program's build file gives its entry assembly.</summary>
        public static string version
        {
            get
            {
                var attribute = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                return attribute == null ? "" : attribute.InformationalVersion.Split('+')[0];
            }
        }

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested { get; set; }

        public static void Quit()
        {
            Debug.Log("application quit");
            quitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 here, whatever the display, while Unity reports the
        /// real screen size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 0f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>A desktop whose mouse is never pressed: the host presses buttons directly.</summary>
    public static class Input
    {
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException("index", "no touch : " + index);
        }

        /// <summary>
        /// Every axis name gives 0 here; Unity throws an ArgumentException for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }
    }

    /// <summary>Kept in a file, written on every change, so values outlive a restart.</summary>
    public static class PlayerPrefs
    {
        private static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, object> values;

        /// <summary>Where the values are kept; setting it reads them from there.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            Values().Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values().TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        private static void Set(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        private static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return values;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t', 3);
                if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[1] == "float") values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[0]] = Uri.UnescapeDataString(parts[2]);
            }
            return values;
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (pair.Value is int) lines.Add(pair.Key + "\tint\t" + ((int)pair.Value).ToString(CultureInfo.InvariantCulture));
                else if (pair.Value is float) lines.Add(pair.Key + "\tfloat\t" + ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
                else lines.Add(pair.Key + "\tstring\t" + Uri.EscapeDataString((string)pair.Value));
            }
            File.WriteAllLines(file, lines);
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only these built-in names are known, so a layer the project defines gives -1 here, while
        /// Unity resolves it too.
        /// </summary>
        private static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>-1 for a name that is no layer.</summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtInLayers, layerName);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>From min, inclusive, to max, exclusive.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// There is always an instance here, while Unity gives null when no EventSystem exists in
        /// the scene.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The pointer never rests over UI here: the host presses buttons directly.</summary>
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            return false;
        }
    }
}
