// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle, GUIUtility, TextAnchor): it draws nothing,
// it keeps the frame's drawn textures, labels and text fields as lines, which the host can print.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class GUI
    {
        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();

        internal static List<string> drawn = new List<string>();
        internal static string typed = string.Empty;

        public static void DrawTexture(Rect position, Texture2D image)
        {
            string alpha = color.a < 1f ? " alpha " + color.a.ToString("0.0", CultureInfo.InvariantCulture) : string.Empty;
            drawn.Add("texture " + position + " " + (image == null ? "-" : image.name) + alpha);
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("label " + position + " " + text);
        }

        // what the host typed goes into the field, cut to its length
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text + typed;
            typed = string.Empty;
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            drawn.Add("field " + position + " " + text);
            return text;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle textField = new GUIStyle();
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
}
