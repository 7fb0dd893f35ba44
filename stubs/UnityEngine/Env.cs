// Stand-in for the Unity engine (UnityEngine, UnityEngine.Analytics, UnityEngine.SceneManagement):
// time, input, screen, application and device facts, preferences, the console, and the attributes
// and enums the game scripts use. Not the engine; the host sets these values through Player and the
// setters here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft }
    public enum AndroidActivityIndicatorStyle { Small }
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum SystemLanguage
    {
        Afrikaans, Basque, Catalan, Danish, Dutch, English, Finnish, French, German, Hebrew, Icelandic,
        Italian, Japanese, Korean, Norwegian, Portuguese, Spanish, Swedish, Turkish, Unknown
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is not kept, so the attribute adds nothing, unlike Unity, which adds the
        /// required component when the script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    public static class Time
    {
        /// <summary>Every frame lasts 1/30 s.</summary>
        public static float deltaTime { get { return 1f / 30; } }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        /// <summary>
        /// Only LandscapeLeft or Portrait, from width against height, and it has no setter; Unity
        /// reports the device's orientation and lets scripts set it.
        /// </summary>
        public static ScreenOrientation orientation
        {
            get { return width > height ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait; }
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Goes to Player.Quit, and nothing stops later frames, where Unity shuts the player down.
        /// </summary>
        public static void Quit() { Player.Quit(); }
    }

    public static class SystemInfo
    {
        public static int processorCount { get; set; }
        public static int systemMemorySize { get; set; }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.ContainsKey(key) ? ints[key] : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>The activity indicator is printed when it shows and when it hides.</summary>
    public static class Handheld
    {
        internal static bool indicatorShown;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

        public static void StartActivityIndicator()
        {
            if (!indicatorShown)
            {
                Console.WriteLine("[indicator shown]");
            }
            indicatorShown = true;
        }

        public static void StopActivityIndicator()
        {
            if (indicatorShown)
            {
                Console.WriteLine("[indicator hidden]");
            }
            indicatorShown = false;
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The host's input of the last Player call reaches the next frame.</summary>
    public static class Input
    {
        internal static bool pendingDown, pendingUp, down, up, held;
        internal static Touch[] pendingTouches = new Touch[0];
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is tracked, and any other button gives false, where Unity also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return 0 == button && down; }
        public static bool GetMouseButtonUp(int button) { return 0 == button && up; }
        public static bool GetMouseButton(int button) { return 0 == button && held; }

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            held = (held || down) && !up;
            touches = pendingTouches;
            pendingDown = pendingUp = false;
            pendingTouches = new Touch[0];
        }
    }

    public class AndroidJavaObject { }
    public class AndroidJavaClass : AndroidJavaObject { }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Player.sceneIndex }; }
    }
}
