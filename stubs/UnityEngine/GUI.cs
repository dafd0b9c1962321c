// Part of the stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout); nothing is drawn.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        // The label of the button the player presses; the button of that label reports the press once.
        internal static string pressedButton;
        public static Color color = Color.white;
        public static bool Button(Rect position, string text)
        {
            if (pressedButton == null || pressedButton != text) return false;
            pressedButton = null;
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
