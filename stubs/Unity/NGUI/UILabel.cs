// Stand-in for NGUI's UILabel (no registry serves NGUI): keeps the text, font and style that code and the player read; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Effect { None, Shadow, Outline, Outline8 }

    string mText = "";
    UIFont mFont;
    Font mTrueTypeFont;
    int mFontSize = 16;
    Overflow mOverflow = Overflow.ShrinkContent;
    Color mGradientTop = Color.white;
    Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    bool mApplyGradient = false;
    int mSpacingX = 0;
    int mSpacingY = 0;

    // As NGUI: a null text reads back as "".
    public string text { get { return mText; } set { mText = value ?? ""; } }
    // A label has one font: setting the bitmap font clears the dynamic one and the other way round, as NGUI does.
    public UIFont bitmapFont { get { return mFont; } set { if (mFont != value) { mFont = value; mTrueTypeFont = null; } } }
    public Font trueTypeFont { get { return mTrueTypeFont; } set { if (mTrueTypeFont != value) { mTrueTypeFont = value; mFont = null; } } }
    public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }
    public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
    public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
    public int spacingX { get { return mSpacingX; } set { mSpacingX = value; } }
    public int spacingY { get { return mSpacingY; } set { mSpacingY = value; } }

    // Fits the text into the label's width and the given height, breaking lines where a character would pass the width.
    // No font is loaded, so a glyph is as wide as the font size for CJK characters and half of it for others.
    // Returns false when the text did not all fit; finalText holds what fit.
    public bool Wrap(string text, out string finalText, int height)
    {
        int lineHeight = Mathf.Max(1, mFontSize + mSpacingY);
        int maxLines = Mathf.Max(1, height / lineHeight);
        var sb = new System.Text.StringBuilder();
        int lines = 1, x = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch == '\n')
            {
                if (++lines > maxLines) { finalText = sb.ToString(); return false; }
                sb.Append(ch); x = 0; continue;
            }
            int w = (ch >= 0x2E80 ? mFontSize : (mFontSize + 1) / 2) + mSpacingX;
            if (x > 0 && x + w > mWidth)
            {
                if (++lines > maxLines) { finalText = sb.ToString(); return false; }
                sb.Append('\n'); x = 0;
            }
            sb.Append(ch); x += w;
        }
        finalText = sb.ToString();
        return true;
    }
}
