// Stand-in game server: the maker's web pages that the client's jobs call (registration, version
// check, share text and image, signed web login, download page, banner ads), served on 127.0.0.1 so that the
// client's settings (src/Config/UrlConfig.xml, Config.xml) can point the portal addresses at it.
// Replies are plain text shaped as the client reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Web
    {
        readonly Server server;
        HttpListener listener;
        public int Port;

        // A 1x1 PNG for the share image.
        static readonly byte[] SharePng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        public Web(Server server)
        {
            this.server = server;
        }

        // Starts listening on the option's port; a port already taken is reported, not fatal.
        public void Start(int port)
        {
            try
            {
                listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Port = port;
            }
            catch (Exception e)
            {
                Console.WriteLine("web port " + port + " not opened: " + e.Message);
                listener = null;
                return;
            }
            Console.WriteLine("LISTEN web 127.0.0.1 " + Port);
            Thread t = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    try
                    {
                        Answer(ctx);
                    }
                    catch (Exception e)
                    {
                        Server.Log("web: " + e.Message);
                        ctx.Response.Abort();
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim().ToLowerInvariant();
            Dictionary<string, string> form = Form(ctx.Request);
            Server.Log("web " + ctx.Request.HttpMethod + " " + path);
            switch (path)
            {
                case "/andver.aspx":        // version check: "major.minor"
                    Reply(ctx, 200, server.Opt.AppVersion);
                    break;
                case "/andindex.aspx":      // share text
                    Reply(ctx, 200, "一起来玩麻将吧！");
                    break;
                case "/andimg.aspx":        // share image address
                    Reply(ctx, 200, "http://127.0.0.1:" + Port + "/images/share.png");
                    break;
                case "/advertisement.aspx": // banner ad N: its id and image address, as attributes of <item>
                    Reply(ctx, 200, "<item id=\"" + Get(form, "id") + "\" itemUrl=\"http://127.0.0.1:" + Port + "/images/ad" + Get(form, "id") + ".png\" linkUrl=\"\" />");
                    break;
                case "/images/ad1.png":
                case "/images/ad2.png":
                case "/images/share.png":
                    ctx.Response.ContentType = "image/png";
                    Reply(ctx, 200, SharePng);
                    break;
                case "/app/andreg.aspx":    // registration: a reply code
                    Reply(ctx, 200, Register(Get(form, "username"), Get(form, "nickname"), Get(form, "password")));
                    break;
                case "/games/gamedownload.aspx":
                    Reply(ctx, 200, "download page");
                    break;
                case "/app/clientlogin.aspx":
                    ClientLogin(ctx, form);
                    break;
                default:
                    Reply(ctx, 404, "not found");
                    break;
            }
        }

        // The codes the client's registration reply handles: 1 done, 5 account taken, 6 account
        // equals nickname, 7 account equals password, 8 bad account format, 13 nickname taken.
        string Register(string name, string nick, string pwd)
        {
            lock (Server.Sync)
            {
                if (!Regex.IsMatch(name, "^[A-Za-z0-9_]+$")) return "8";
                if (server.Accounts.ContainsKey(name)) return "5";
                if (name == nick) return "6";
                if (name == pwd) return "7";
                int id = 10001;
                foreach (Account a in server.Accounts.Values)
                {
                    if (a.NickName == nick) return "13";
                    id = Math.Max(id, a.UserId + 1);
                }
                server.Accounts[name] = new Account { Name = name, Password = pwd, NickName = nick, Coins = 0, Boy = true, UserId = id };
                Server.Log("web: registered " + name);
                return "1";
            }
        }

        // Signed web login: safeparam = MD5(authcode + deathpos + "97"); the lobby hands out an empty
        // auth code. A good signature goes on to the jump address.
        void ClientLogin(HttpListenerContext ctx, Dictionary<string, string> q)
        {
            string sign = DataParse.Encrypt(string.Empty + Get(q, "deathpos") + "97");
            if (Get(q, "safeparam") != sign)
            {
                Reply(ctx, 403, "bad signature");
                return;
            }
            ctx.Response.Redirect(Get(q, "jumpurl"));
            Reply(ctx, 302, string.Empty);
        }

        static string Get(Dictionary<string, string> d, string key)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : string.Empty;
        }

        // Query string and url-encoded form body, together.
        static Dictionary<string, string> Form(HttpListenerRequest req)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            string body = string.Empty;
            if (req.HasEntityBody)
            {
                using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8))
                {
                    body = r.ReadToEnd();
                }
            }
            foreach (string part in (req.Url.Query.TrimStart('?') + "&" + body).Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    d[Uri.UnescapeDataString(part.Substring(0, eq).Replace('+', ' '))] = Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return d;
        }

        static void Reply(HttpListenerContext ctx, int status, string text)
        {
            Reply(ctx, status, Encoding.UTF8.GetBytes(text));
        }

        static void Reply(HttpListenerContext ctx, int status, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
