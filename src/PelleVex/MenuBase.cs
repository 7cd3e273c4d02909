/*
 * Base for immediate-mode GUI panels driven by Main's events. Show hooks SetStyle and SetTexture
 * to preGUIEvent, Refresh to guiEvent and KeyUpEvent to keyUpEvent; ShowOnTop is the same except
 * that Refresh goes on postGUIEvent so it draws later. Hide detaches KeyUpEvent and Refresh from
 * both GUI events. The remaining members are drawing helpers: outlined text, content-sized labels
 * that advance a layout cursor through ref parameters, and a bordered texture draw.
 */
using UnityEngine;

namespace PelleVex
{
    public abstract class MenuBase
    {
        /// <summary>
        /// Each base hook unsubscribes itself when run, so an override that calls the base acts as
        /// one-shot setup, while one that skips it runs on every pass.
        /// </summary>
        protected virtual void SetStyle()
        {
            Main.preGUIEvent -= SetStyle;
        }

        protected virtual void SetTexture()
        {
            Main.preGUIEvent -= SetTexture;
        }

        protected virtual void Refresh()
        {
            Main.guiEvent -= Refresh;
        }

        /// <summary>
        /// Calling Show twice subscribes each handler twice, since += adds duplicates; the enable
        /// setter avoids this by acting only when the value changes.
        /// </summary>
        public virtual void Show()
        {
            Main.preGUIEvent += SetStyle;
            Main.preGUIEvent += SetTexture;
            Main.guiEvent += Refresh;
            Main.keyUpEvent += KeyUpEvent;

            _isEnabled = true;
        }

        public virtual void ShowOnTop()
        {
            Main.preGUIEvent += SetStyle;
            Main.preGUIEvent += SetTexture;
            Main.postGUIEvent += Refresh;
            Main.keyUpEvent += KeyUpEvent;

            _isEnabled = true;
        }

        private bool _isEnabled;
        /// <summary>
        /// Sets the flag alone, without attaching or detaching any handler.
        /// </summary>
        public bool isEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        public bool enable
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    if (value)
                    {
                        Show();
                    }
                    else
                    {
                        Hide();
                    }
                }
            }
        }

        /// <summary>
        /// SetStyle and SetTexture stay subscribed if they have not yet run or if their overrides
        /// keep them attached.
        /// </summary>
        public virtual void Hide()
        {
            _isEnabled = false;
            Main.keyUpEvent -= KeyUpEvent;
            // Detaches Refresh from both guiEvent and postGUIEvent.
            Main.guiEvent -= Refresh;
            Main.postGUIEvent -= Refresh;
        }

        protected virtual void KeyUpEvent()
        {
            Main.keyUpEvent -= KeyUpEvent;
        }

        public virtual bool isOverUI
        {
            get
            {
                return _isEnabled;
            }
        }

        public void OutlinedText(Rect rect, string content, GUIStyle textStyle, GUIStyle shadowStyle)
        {
            OutlinedText(rect, content, textStyle, shadowStyle, 1f);
        }

        /// <summary>
        /// Draws the shadow style four times, shifted left, right, up and down by offset, then
        /// draws the text style on top; the paired steps bring rect back to its starting point
        /// before the final label.
        /// </summary>
        public void OutlinedText(Rect rect, string content, GUIStyle textStyle, GUIStyle shadowStyle, float offset)
        {
            rect.x -= offset;
            GUI.Label(rect, content, shadowStyle);
            rect.x += (offset * 2);
            GUI.Label(rect, content, shadowStyle);
            rect.x -= offset;
            rect.y -= offset;
            GUI.Label(rect, content, shadowStyle);
            rect.y += (offset * 2);
            GUI.Label(rect, content, shadowStyle);
            rect.y -= offset;
            GUI.Label(rect, content, textStyle);
        }

        protected void AutoSizeLabel(float offsetX, float offsetY, GUIContent content, GUIStyle style)
        {
            Vector2 size = CalcSize(style, content);
            GUI.Label(new Rect(offsetX, offsetY, size.x, size.y), content, style);
        }

        /// <summary>
        /// The ref overloads move the layout cursor past the drawn label, so successive calls place
        /// labels in a row, a column or diagonally.
        /// </summary>
        protected void AutoSizeLabel(ref float offsetX, float offsetY, GUIContent content, GUIStyle style) { 
            Vector2 size = CalcSize(style, content);
            GUI.Label(new Rect(offsetX, offsetY, size.x, size.y), content, style);
            offsetX += size.x;
        }

        /// <summary>
        /// Width follows the content but the caller fixes the height, which keeps labels of
        /// different styles aligned in one row.
        /// </summary>
        protected void AutoWidthLabel(ref float offsetX, float offsetY, float height, GUIContent content, GUIStyle style)
        {
            Vector2 size = CalcSize(style, content);
            GUI.Label(new Rect(offsetX, offsetY, size.x, height), content, style);
            offsetX += size.x;
        }

        protected void AutoSizeLabel(float offsetX, ref float offsetY, GUIContent content, GUIStyle style)
        {
            Vector2 size = CalcSize(style, content);
            GUI.Label(new Rect(offsetX, offsetY, size.x, size.y), content, style);
            offsetY += size.y;
        }

        protected void AutoSizeLabel(ref float offsetX, ref float offsetY, GUIContent content, GUIStyle style)
        {
            Vector2 size = CalcSize(style, content);
            GUI.Label(new Rect(offsetX, offsetY, size.x, size.y), content, style);
            offsetX += size.x;
            offsetY += size.y;
        }

        protected void AutoSizeLabel(float offsetX, ref float offsetY, GUIContent content, GUIStyle style, float lineWidth)
        {
            Vector2 size = CalcSize(style, content);
            // The line count is rounded up, so no line holds more than lineWidth of text.
            int nLines = Mathf.CeilToInt(size.x / lineWidth);
            string[] lineTexts = new string[nLines];
            if (nLines > 1)
            {
                // Text is split by character count in proportion to measured width, assuming
                // roughly even glyph widths. For example, width 250, lineWidth 100 and 25
                // characters give 3 lines of 10, 10 and 5 characters.
                int nPreLine = (int)((content.text.Length * lineWidth) / size.x);
                int i = 0;
                for (; i < nLines - 1; i++)
                {
                    lineTexts[i] = content.text.Substring(i * nPreLine, nPreLine);
                }
                lineTexts[i] = content.text.Substring(i * nPreLine);
                foreach (string line in lineTexts)
                {
                    // Every line gets the single-line height of the whole text and advances
                    // offsetY by that amount.
                    GUI.Label(new Rect(offsetX, offsetY, lineWidth, size.y), line, style);
                    offsetY += size.y;
                }
            }
            else
            {
                GUI.Label(new Rect(offsetX, offsetY, size.x, size.y), content, style);
                offsetY += size.y;
            }
        }

        protected Vector2 CalcSize(GUIStyle style, GUIContent content)
        {
            Vector2 size = style.CalcSize(content);
            // Adds 2 pixels of width to every size the label helpers measure.
            size.x += 2;
            return size;
        }

        protected Color ColorRGB(int r, int g, int b)
        {
            // Maps channels from 0–255 to 0–1; the three-argument Color constructor sets alpha to
            // 1.
            return new Color((float)r / 255.0f, (float)g / 255.0f, (float)b / 255.0f);
        }

        /// <summary>
        /// Nine-slice draw: fBorderX and fBorderY are borders in screen pixels, and the same pixel
        /// counts are cut from the texture edges as UV fractions. A 64-pixel texture with 16-pixel
        /// borders uses UV bands 0–0.25, 0.25–0.75 and 0.75–1.
        /// </summary>
        protected void DrawTexture(Rect rect, Texture texture, float fBorderX, float fBorderY)
        {
            float fScaleFactorX = fBorderX / texture.width;
            float fScaleFactorY = fBorderY / texture.height;

            // Inside the group, coordinates are relative to rect's top-left corner.
            GUI.BeginGroup(rect);
            // Edge strips are drawn only for non-zero borders, corners whenever either border is
            // non-zero, and the centre always.
            if (fBorderY != 0)
            {
                GUI.DrawTextureWithTexCoords(new Rect(fBorderX, 0, rect.width - fBorderX * 2f, fBorderY), texture, new Rect(fScaleFactorX, 0, 1f - fScaleFactorX * 2f, fScaleFactorY));
                GUI.DrawTextureWithTexCoords(new Rect(fBorderX, rect.height - fBorderY, rect.width - fBorderX * 2f, fBorderY), texture, new Rect(fScaleFactorX, 1 - fScaleFactorY, 1f - fScaleFactorX * 2f, fScaleFactorY));
            }
            if (fBorderX != 0 || fBorderY != 0)
            {
                GUI.DrawTextureWithTexCoords(new Rect(0, 0, fBorderX, fBorderY), texture, new Rect(0f, 0f, fScaleFactorX, fScaleFactorY));
                GUI.DrawTextureWithTexCoords(new Rect(rect.width - fBorderX, 0, fBorderX, fBorderY), texture, new Rect(1 - fScaleFactorX, 0f, fScaleFactorX, fScaleFactorY));
                GUI.DrawTextureWithTexCoords(new Rect(0, rect.height - fBorderY, fBorderX, fBorderY), texture, new Rect(0f, 1 - fScaleFactorY, fScaleFactorX, fScaleFactorY));
                GUI.DrawTextureWithTexCoords(new Rect(rect.width - fBorderX, rect.height - fBorderY, fBorderX, fBorderY), texture, new Rect(1 - fScaleFactorX, 1 - fScaleFactorY, fScaleFactorX, fScaleFactorY));
            }
            if (fBorderX != 0)
            {
                GUI.DrawTextureWithTexCoords(new Rect(0, fBorderY, fBorderX, rect.height - fBorderY * 2f), texture, new Rect(0, fScaleFactorY, fScaleFactorX, 1f - fScaleFactorY * 2f));
                GUI.DrawTextureWithTexCoords(new Rect(rect.width - fBorderX, fBorderY, fBorderX, rect.height - fBorderY * 2f), texture, new Rect(1 - fScaleFactorX, fScaleFactorY, fScaleFactorX, 1f - fScaleFactorY * 2f));
            }
            GUI.DrawTextureWithTexCoords(new Rect(fBorderX, fBorderY, rect.width - fBorderX * 2, rect.height - fBorderY * 2), texture, new Rect(fScaleFactorX, fScaleFactorY, 1f - fScaleFactorX * 2f, 1f - fScaleFactorY * 2f));
            GUI.EndGroup();
        }
    }
}
