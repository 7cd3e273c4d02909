using System;
using System.IO;
using System.Net;
using System.Threading;

namespace QTFramework
{
    /// <summary>
    /// Downloads one client update (an .apk, or a .patch to merge into one) into a folder, in the
    /// background and resumably: a part already on disk is kept and the rest is asked for.
    /// Sizes are in MB.
    /// </summary>
    public class DownloadFile
    {
        private const float MB = 1024f * 1024f;

        private readonly string _url;
        private readonly string _filePath;
        private long _total = -1;
        private long _done;
        private volatile bool _downloading;
        private Thread _thread;

        public DownloadFile(string url, string folder)
        {
            _url = url;
            Directory.CreateDirectory(folder);
            _filePath = Path.Combine(folder, Path.GetFileName(new Uri(url).AbsolutePath));
            _done = File.Exists(_filePath) ? new FileInfo(_filePath).Length : 0;
        }

        public string url
        {
            get { return _url; }
        }

        /// <summary>The full client of this update: a patch "name_N.patch" belongs to "name.apk".</summary>
        public string apkUrl
        {
            get
            {
                int patch = _url.LastIndexOf(".patch", StringComparison.Ordinal);
                if (patch < 0)
                {
                    return _url;
                }
                string name = _url.Substring(0, patch);
                int part = name.LastIndexOf('_');
                if (part > name.LastIndexOf('/'))
                {
                    name = name.Substring(0, part);
                }
                return name + ".apk";
            }
        }

        public string filePath
        {
            get { return _filePath; }
        }

        public bool isDownloading
        {
            get { return _downloading; }
        }

        /// <summary>Share of the file on disk, 0 to 1.</summary>
        public float progress
        {
            get { return _total > 0 ? Math.Min(1f, (float)_done / _total) : 0f; }
        }

        /// <summary>Size of the whole file; -1 when the server does not answer.</summary>
        public float Total()
        {
            long total = TotalBytes();
            return total < 0 ? -1f : total / MB;
        }

        /// <summary>Size still to download; -1 when the server does not answer.</summary>
        public float Remain()
        {
            long total = TotalBytes();
            return total < 0 ? -1f : Math.Max(0, total - _done) / MB;
        }

        private long TotalBytes()
        {
            if (_total >= 0)
            {
                return _total;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                request.Method = "HEAD";
                request.Timeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    _total = response.ContentLength;
                }
            }
            catch (Exception)
            {
                _total = -1;
            }
            return _total;
        }

        /// <summary>Starts (or resumes) the download in the background.</summary>
        public void Download()
        {
            if (_downloading)
            {
                return;
            }
            _downloading = true;
            _thread = new Thread(Run) { IsBackground = true, Name = "update download" };
            _thread.Start();
        }

        private void Run()
        {
            try
            {
                long total = TotalBytes();
                if (total >= 0 && _done >= total)
                {
                    return;
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                request.Timeout = 10000;
                if (_done > 0)
                {
                    request.AddRange(_done);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(_filePath, _done > 0 && response.StatusCode == HttpStatusCode.PartialContent ? FileMode.Append : FileMode.Create))
                {
                    if (output.Position == 0)
                    {
                        _done = 0;
                    }
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while (_downloading && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        _done += read;
                    }
                }
            }
            catch (Exception)
            {
                // A broken download stops; the part on disk is resumed by the next Download.
            }
            finally
            {
                _downloading = false;
            }
        }

        /// <summary>Stops the download; what is on disk stays for a later resume.</summary>
        public void Close()
        {
            _downloading = false;
        }
    }
}
