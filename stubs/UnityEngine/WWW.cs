// Stand-in for the Unity engine's WWW/WWWForm: real HTTP through System.Net.Http on a background task;
// coroutines that yield a WWW resume once isDone. Textures and asset bundles come back as blank placeholders.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Texture2D tex;
        readonly string url;
        readonly Task fetch;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            byte[] body = form == null ? null : form.Body();
            fetch = Task.Run(() => Fetch(url, body));
        }

        void Fetch(string url, byte[] body)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (body != null)
                {
                    req.Content = new ByteArrayContent(body);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage res = client.SendAsync(req).GetAwaiter().GetResult())
                {
                    data = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if ((int)res.StatusCode >= 400) err = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                Exception e = ex is AggregateException && ex.InnerException != null ? ex.InnerException : ex;
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            done = true;
        }

        // Frames take no time here, so asking waits (at most 5 s) for the reply: runs repeat.
        public bool isDone { get { fetch.Wait(5000); return done; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 when the reply is complete, unlike Unity, which
        /// reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public string text
        {
            get
            {
                if (!done) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public Texture2D texture
        {
            get
            {
                if (tex == null) { tex = new Texture2D(2, 2); tex.name = url; if (done) tex.LoadImage(data); }
                return tex;
            }
        }
        public AssetBundle assetBundle { get { return done && err == null ? new AssetBundle { name = url } : null; } }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        }
        internal byte[] Body() { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
    }

    // Only passed around by the code; nothing is loaded from it.
    public class AssetBundle : Object { }
}
