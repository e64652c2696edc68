// Stand-in for the Unity engine's host services (UnityEngine): logging, the application and its
// player settings, saved preferences, input, the screen, vibration and Android's native calls.
// Side effects print one line each to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Host services that print a line instead of acting, with values that can be set where Unity
    /// reads them from the device. Application's version, productName, identifier and
    /// internetReachability are read-only in Unity. Screen.width here is fixed at 1080.
    /// GetMouseButton and GetMouseButtonDown report only button 0. Android Java calls and Vibrate
    /// reach no device. PlayerPrefs rewrites its file on every SetInt, where Unity writes to disk
    /// on quit or on Save.
    /// </summary>
    public static class Debug {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application {
        public static string version { get; set; }
        public static string productName { get; set; }
        public static string identifier { get; set; }
        public static NetworkReachability internetReachability { get; set; }

        public static void OpenURL(string url) {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept in a file in the working directory, so a later start sees what an earlier one saved.
    /// </summary>
    public static class PlayerPrefs {
        private const string FILE = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values {
            get {
                if (values == null) {
                    values = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value;
            File.WriteAllLines(FILE, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() {
            Values.Clear();
            File.Delete(FILE);
        }
    }

    /// <summary>
    /// Set by Player.Touch.
    /// </summary>
    public static class Input {
        internal static bool pressed, wasPressed;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && pressed && !wasPressed;
        }
    }

    public static class Screen {
        public static int width { get; } = 1080;
    }

    public static class Handheld {
        public static void Vibrate() {
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    public class AndroidJavaObject {
        private readonly string className;

        internal AndroidJavaObject(string className) {
            this.className = className;
        }

        public override string ToString() {
            return className;
        }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) {
        }

        public T GetStatic<T>(string fieldName) {
            return (T) (object) new AndroidJavaObject(this + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args) {
            Console.WriteLine("AndroidJavaClass " + this + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute {
        public readonly RuntimeInitializeLoadType loadType;

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) {
            this.loadType = loadType;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute {
        public RequireComponent(Type type) {
        }
    }
}
