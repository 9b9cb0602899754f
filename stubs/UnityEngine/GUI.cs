// Stand-in for the Unity engine: immediate-mode GUI that draws nothing and records what each frame
// asked for, so the host can print it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();

        public float lineHeight
        {
            get { return fontSize + 2; }
        }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
        public string text = "";
    }

    /// <summary>
    /// One drawn label (its text and size) or box (its background).
    /// </summary>
    public class GUIDrawn
    {
        public string text;
        public int fontSize;
        public Texture2D background;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// What the last frame drew, in order.
        /// </summary>
        public static List<GUIDrawn> drawn = new List<GUIDrawn>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new GUIDrawn { text = text, fontSize = style.fontSize });
        }

        public static void Box(Rect position, GUIContent content)
        {
            drawn.Add(new GUIDrawn { text = content.text, background = skin.box.normal.background });
        }
    }
}
