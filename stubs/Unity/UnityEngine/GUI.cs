// Stand-in for Unity's engine API: immediate-mode GUI (GUI, GUIContent, GUIStyle, GUISkin), TextEditor and the
// clipboard (GUIUtility.systemCopyBuffer, kept in this process). Nothing is drawn and no GUI button is ever clicked.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public class GUIContent
    {
        public GUIContent() : this("") { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; text = ""; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
        public static GUIContent none { get { return new GUIContent(""); } }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            fontSize = other.fontSize; fontStyle = other.fontStyle; wordWrap = other.wordWrap; alignment = other.alignment;
            richText = other.richText; font = other.font;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public Font font { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();

        // The text's size in a fixed-pitch measure: half the font size a character, 1.2 font sizes a line.
        public Vector2 CalcSize(GUIContent content)
        {
            int size = fontSize > 0 ? fontSize : 13;
            string[] lines = (content?.text ?? "").Split('\n');
            int widest = 0;
            foreach (var l in lines) widest = Mathf.Max(widest, l.Length);
            return new Vector2(widest * size * 0.5f, lines.Length * size * 1.2f);
        }
        public float CalcHeight(GUIContent content, float width)
        {
            var s = CalcSize(content);
            return width > 0f && wordWrap ? Mathf.Ceil(s.x / width) * s.y : s.y;
        }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle box { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle textField { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        static GUISkin s_skin;
        public static GUISkin skin { get { return s_skin ?? (s_skin = new GUISkin()); } set { s_skin = value; } }
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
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
        public string text { get { return content.text; } set { content.text = value; } }
        public void OnFocus() { }
        public void SelectAll() { }
        public void Copy() { GUIUtility.systemCopyBuffer = content.text ?? ""; }
        public bool Paste() { content.text = GUIUtility.systemCopyBuffer; return true; }
    }
}
