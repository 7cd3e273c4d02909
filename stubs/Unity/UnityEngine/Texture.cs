// Stand-in for Unity's engine API: Texture, Texture2D (real pixels; PNG/JPG through System.Drawing) and RenderTexture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] m_pixels;
        int m_width, m_height;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            format_ = format;
            Reinit(width, height);
        }
        readonly TextureFormat format_;
        public TextureFormat format { get { return format_; } }
        public override int width { get { return m_width; } set { } }
        public override int height { get { return m_height; } set { } }

        void Reinit(int w, int h)
        {
            m_width = Math.Max(0, w);
            m_height = Math.Max(0, h);
            m_pixels = new Color32[m_width * m_height];
        }

        internal override Object Copy()
        {
            var t = (Texture2D)base.Copy();
            t.m_pixels = (Color32[])m_pixels.Clone();
            return t;
        }

        public bool Resize(int width, int height) { Reinit(width, height); return true; }
        /// <summary>
        /// Format and hasMipMap are ignored, so format stays as constructed, unlike Unity, which
        /// changes the texture's format.
        /// </summary>
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { Reinit(width, height); return true; }
        /// <summary>
        /// Apply does nothing here, where Unity uploads pixel changes to the GPU; pixels are read
        /// straight from the array.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public Color GetPixel(int x, int y) { return m_pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { m_pixels[Index(x, y)] = color; }
        /// <summary>
        /// Out-of-range coordinates are always clamped, whatever wrapMode is, unlike Unity, which
        /// clamps or repeats by the wrap mode.
        /// </summary>
        int Index(int x, int y) { return Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1); }
        public Color[] GetPixels() { return Array.ConvertAll(m_pixels, c => (Color)c); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_width, m_height, colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public void SetPixels32(Color32[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }

        // Copies from the active render target; nothing is drawn here, so the block is read back blank (opaque black).
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            var black = new Color32(0, 0, 0, 255);
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    if (destX + i < m_width && destY + j < m_height) m_pixels[(destY + j) * m_width + destX + i] = black;
        }

        // Unity's rows run bottom-up; a bitmap's top-down.
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        /// <summary>
        /// Data that cannot be read returns false and leaves the texture as it was, unlike Unity,
        /// which also replaces the texture with a small error image.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            try
            {
                using (var ms = new MemoryStream(data))
                using (var bmp = new Bitmap(ms))
                {
                    Reinit(bmp.Width, bmp.Height);
                    for (int y = 0; y < m_height; y++)
                        for (int x = 0; x < m_width; x++)
                        {
                            var c = bmp.GetPixel(x, m_height - 1 - y);
                            m_pixels[y * m_width + x] = new Color32(c.R, c.G, c.B, c.A);
                        }
                }
                return true;
            }
            catch (ArgumentException) { return false; }
        }

        public byte[] EncodeToPNG() { return Encode(ImageFormat.Png, 0); }
        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality) { return Encode(ImageFormat.Jpeg, quality); }

        byte[] Encode(ImageFormat fmt, int quality)
        {
            using (var bmp = new Bitmap(Math.Max(1, m_width), Math.Max(1, m_height), PixelFormat.Format32bppArgb))
            using (var ms = new MemoryStream())
            {
                for (int y = 0; y < m_height; y++)
                    for (int x = 0; x < m_width; x++)
                    {
                        var c = m_pixels[y * m_width + x];
                        bmp.SetPixel(x, m_height - 1 - y, System.Drawing.Color.FromArgb(c.a, c.r, c.g, c.b));
                    }
                if (fmt == ImageFormat.Jpeg)
                {
                    var enc = Array.Find(ImageCodecInfo.GetImageEncoders(), e => e.FormatID == ImageFormat.Jpeg.Guid);
                    var ps = new EncoderParameters(1);
                    ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                    bmp.Save(ms, enc, ps);
                }
                else bmp.Save(ms, fmt);
                return ms.ToArray();
            }
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
    }
}
