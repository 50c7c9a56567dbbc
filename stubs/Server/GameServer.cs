// Stand-in for the game's own web server: on 127.0.0.1 only, it serves what the game reads (the
// settings XML of init_and.php from settings.xml beside this file, the hint page, the ad pages of
// the web views, the share text of twitter/str.php) and takes the start and clear logs
// (access_a.php, clear_update.php). It records every request it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIn
{
    public sealed class GameServer : IDisposable
    {
        public const string ShareText = "拡散の文章（サーバーのスタンドイン）";

        readonly HttpListener m_Listener = new HttpListener();
        readonly List<string> m_Requests = new List<string>();

        /// <summary>ゲームが指す宛先 url（GAME_SERVER_URL、127.0.0.1 のもの）で受け付けを始める</summary>
        public static GameServer Start(string url)
        {
            if (!url.EndsWith("/")) url += "/";
            if (new Uri(url).Host != "127.0.0.1") throw new ArgumentException("the server stand-in listens on 127.0.0.1 only: " + url);
            return new GameServer(url);
        }

        GameServer(string url)
        {
            m_Listener.Prefixes.Add(url);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
        }

        /// <summary>受けた要求（"GET /actkey/hint.php?..."、POST は本文を空白の後に）</summary>
        public string[] Requests { get { lock (m_Requests) return m_Requests.ToArray(); } }

        /// <summary>path で始まる要求が届くまで待つ（ゲームは返事を待たずに送ることがある）</summary>
        public string WaitFor(string path, int milliseconds = 5000)
        {
            lock (m_Requests)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
                while (true)
                {
                    string found = m_Requests.Find(r => r.Substring(r.IndexOf(' ') + 1).StartsWith(path));
                    TimeSpan left = end - DateTime.UtcNow;
                    if (found != null || left <= TimeSpan.Zero) return found;
                    Monitor.Wait(m_Requests, left);
                }
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Console.Error.WriteLine("[server] " + e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            string line = req.HttpMethod + " " + req.Url.PathAndQuery + (body.Length > 0 ? " " + body : "");
            lock (m_Requests)
            {
                m_Requests.Add(line);
                Monitor.PulseAll(m_Requests);
            }
            if (Engine.Echo) Console.WriteLine("[server] " + line);

            string path = req.Url.AbsolutePath.TrimStart('/');
            string text, type = "text/html";
            switch (path)
            {
                case "actkey/init_and.php":
                    text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Server", "settings.xml"));
                    type = "text/xml";
                    break;
                case "actkey/hint.php":
                    text = "<html><body>ヒント：ステージ " + req.QueryString["stage"] + "</body></html>";
                    break;
                case "actkey/twitter/str.php":
                    text = ShareText;
                    type = "text/plain";
                    break;
                case "actkey/access_a.php":
                case "actkey/clear_update.php":
                    text = "OK";
                    type = "text/plain";
                    break;
                default:
                    // 広告のページ（webview/banner/*.php、webview/icon.php、ap_bana/escape_webview/escape_icon.php）
                    text = path.Contains("webview/") ? "<html><body>広告：" + path + "</body></html>" : null;
                    break;
            }
            HttpListenerResponse res = context.Response;
            if (text == null) res.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "not found");
            res.ContentType = type + "; charset=utf-8";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }
    }
}
