// Stand-in for Unity's engine API: WWW (a real request over file:// or http(s)://, run on a worker thread; code polls
// isDone or yields it) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's WWW and WWWForm with real requests: each WWW constructor starts a
    /// background thread that reads a file: URL from disk or sends an HTTP GET or POST, storing
    /// bytes, error and headers before it sets the done flag. Until that flag is set, the getters
    /// give empty bytes, empty text and no error, and yielding the object waits on it. WWWForm
    /// encodes its fields as a url-encoded body and supplies the matching Content-Type header.
    /// </summary>
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_url;
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;
        Dictionary<string, string> m_headers = new Dictionary<string, string>();
        AssetBundle m_bundle;
        Texture2D m_texture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_url = url;
            new Thread(() => Fetch(postData, headers)) { IsBackground = true, Name = "WWW " + url }.Start();
        }

        // Unity's WWW has no per-host limit of two connections.
        static WWW() { ServicePointManager.DefaultConnectionLimit = 64; }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        public override bool keepWaiting { get { return !m_done; } }
        volatile float m_progress;
        public float progress { get { return m_done ? 1f : m_progress; } }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
        public string text
        {
            get
            {
                if (!m_done) return "";
                var b = m_bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }
        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (!m_done || !tex.LoadImage(m_bytes))
            {
                // Unity hands out an 8x8 "?" image when the data is no image.
                tex.Resize(8, 8);
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done || m_error != null) return null;
                if (m_bundle == null) m_bundle = AssetBundle.FromBytes(m_bytes, Path.GetFileNameWithoutExtension(new Uri(m_url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(m_url).AbsolutePath : m_url));
                return m_bundle;
            }
        }
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            // Unlike Unity, which decodes the downloaded audio, this stub ignores the data, threeD
            // and audioType and returns a clip with no samples, named after the URL.
            return AudioClip.Create(Path.GetFileNameWithoutExtension(m_url), 0, 1, 44100, stream);
        }
        /// <summary>
        /// Does nothing here, whereas Unity's Dispose aborts a download still in progress.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2])) { bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
                else bytes.AddRange(e.GetBytes(c.ToString()));
            }
            return e.GetString(bytes.ToArray());
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (m_url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) FetchFile();
                else FetchHttp(postData, headers);
            }
            catch (Exception e) { m_error = e.Message; }
            m_done = true;
        }

        void FetchFile()
        {
            string path = Uri.UnescapeDataString(m_url.Substring(5));
            while (path.StartsWith("//")) path = path.Substring(1);
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1); // file:///C:/...
            if (!File.Exists(path)) { m_error = "Couldn't open file " + path; return; }
            m_bytes = File.ReadAllBytes(path);
        }

        void FetchHttp(byte[] postData, Dictionary<string, string> headers)
        {
            var req = (HttpWebRequest)WebRequest.Create(m_url);
            req.Method = postData != null ? "POST" : "GET";
            req.Proxy = null;
            if (headers != null)
                foreach (var h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) req.ContentType = h.Value;
                    else req.Headers[h.Key] = h.Value;
                }
            if (postData != null)
            {
                if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = postData.Length;
                using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
            }
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response is HttpWebResponse r)
            {
                resp = r;
                m_error = (int)r.StatusCode + " " + r.StatusDescription;
            }
            using (resp)
            using (var s = resp.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                var buf = new byte[16384];
                long total = resp.ContentLength;
                int n;
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                {
                    ms.Write(buf, 0, n);
                    if (total > 0) m_progress = Math.Min(0.99f, (float)ms.Length / total);
                }
                m_bytes = ms.ToArray();
                var hs = new Dictionary<string, string>();
                foreach (string k in resp.Headers.AllKeys) hs[k.ToUpperInvariant()] = resp.Headers[k];
                hs["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.StatusDescription;
                m_headers = hs;
            }
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_fields = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        // The fields url-encoded, as Unity sends a form without files.
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in m_fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(f.Value)));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
