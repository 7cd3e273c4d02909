// Stand-in for the game's config/resource web server: serves the repo's data/ folder over HTTP
// (URL path = file path under data/; 404 otherwise), and the links players share (/share).
using System;
using System.IO;
using System.Net;
using System.Threading;
using Server.Net;

namespace Server.Web
{
    public class ConfigWebServer : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly string root;

        public ConfigWebServer(string dataDir, int port)
        {
            root = Path.GetFullPath(dataDir);
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            Thread t = new Thread(Loop) { IsBackground = true, Name = "http " + port };
            t.Start();
        }

        void Loop()
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = http.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        /// <summary>The file under data/ that the URL path names, or null when it names none.</summary>
        public string Resolve(string urlPath)
        {
            string rel = Uri.UnescapeDataString(urlPath ?? "/").TrimStart('/');
            if (rel.Length == 0)
                return null;
            string full = Path.GetFullPath(Path.Combine(root, rel.Replace('/', Path.DirectorySeparatorChar)));
            if (!full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(full))
                return null;
            return full;
        }

        void Serve(HttpListenerContext ctx)
        {
            try
            {
                string file = Resolve(ctx.Request.Url.AbsolutePath);
                if (ctx.Request.Url.AbsolutePath == "/share")
                    // a friend opens a shared link (stubs/Server/Screens/EventsCommands.cs)
                    ctx.Response.StatusCode = Screens.EventsCommands.ShareViewed(ctx.Request.QueryString["uid"], ctx.Request.QueryString["sid"]) ? 200 : 404;
                else if (file == null)
                {
                    ctx.Response.StatusCode = 404;
                    Log.Write("http 404 " + ctx.Request.Url.AbsolutePath);
                }
                else
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    ctx.Response.StatusCode = 200;
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                Log.Write("http error: " + ex.Message);
            }
            finally
            {
                try { ctx.Response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            try { http.Stop(); http.Close(); } catch (Exception) { }
        }
    }
}
