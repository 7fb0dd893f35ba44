// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIStyle,
// GUISkin). Not the engine: nothing is drawn; each call is recorded as a line of the frame's screen
// (Player.Screen()), and a button answers true when the host pressed its text (Player.PressButton).
namespace UnityEngine
{
    public enum ScaleMode { StretchToFill }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object { }

    public class GUILayoutOption { }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        public static int depth;
        public static Color color = Color.white;

        public static void Label(Rect position, string text) { Player.Draw("label \"" + text + "\" at " + position); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

        public static void DrawTexture(Rect position, Texture image) { Player.Draw("texture " + (image ? image.name : "none") + " at " + position); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }

        public static bool Button(Rect position, string text)
        {
            Player.Draw("button \"" + text + "\"");
            return Player.Pressed(text);
        }

        public static string TextField(Rect position, string text)
        {
            string typed = Player.Typed();
            Player.Draw("text field \"" + (typed ?? text) + "\"");
            return typed ?? text;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where it lets the user drag the window.
        /// </summary>
        public static void DragWindow() { }
    }

    public class GUILayout
    {
        /// <summary>
        /// Calls func at once and returns clientRect unchanged, where Unity lays the window out and
        /// returns its resulting rect.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text)
        {
            Player.Draw("window \"" + text + "\"");
            func(id);
            return clientRect;
        }

        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
    }
}
