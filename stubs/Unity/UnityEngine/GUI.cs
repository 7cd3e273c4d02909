// Stand-in for Unity's engine API: immediate-mode GUI (GUI, GUIContent, GUIStyle, GUISkin), TextEditor and the
// clipboard (GUIUtility.systemCopyBuffer, kept in this process). Nothing is drawn and no GUI button is ever clicked.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

    public class GUIContent
    {
        public GUIContent() : this("") { }
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize; wordWrap = other.wordWrap; alignment = other.alignment;
            normal = new GUIStyleState { textColor = other.normal.textColor };
        }
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        // The text's size in a fixed-pitch measure: half the font size a character, 1.2 font sizes a line.
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 13;
            string[] lines = (content?.text ?? "").Split('\n');
            int widest = 0;
            foreach (var l in lines) widest = Mathf.Max(widest, l.Length);
            return new Vector2(widest * size * 0.5f, lines.Length * size * 1.2f);
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle box { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin s_skin;
        public static GUISkin skin { get { return s_skin ?? (s_skin = new GUISkin()); } }

        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        /// <summary>
        /// Always returns false, so code behind a GUI button never runs here, unlike Unity, which
        /// returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextEditor
    {
        public GUIContent content { get; set; } = new GUIContent();
        public void OnFocus() { }
        public void SelectAll() { }
        /// <summary>
        /// Copies the whole content text whatever is selected, since SelectAll does nothing here;
        /// Unity's Copy puts only the selected text on the clipboard.
        /// </summary>
        public void Copy() { GUIUtility.systemCopyBuffer = content.text ?? ""; }
    }
}
