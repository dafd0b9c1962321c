// Part of the stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout); nothing is drawn.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        // The host's hook: in the next OnGUI pass the button with that label reports one press.
        public static void Click(string label) { nextClick = label; }
        static string nextClick, click;
        internal static void BeginPass() { click = nextClick; nextClick = null; }
        internal static void EndPass() { click = null; }

        public static Color color = Color.white;
        public static bool Button(Rect position, string text)
        {
            if (click == null || click != text) return false;
            click = null;
            return true;
        }
        public static void Box(Rect position, string text) { }
        public static string TextField(Rect position, string text) { return text; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
    }
}
