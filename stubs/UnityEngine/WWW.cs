// Stand-in for the Unity engine: WWW; file:// reads a file, http://127.0.0.1 is fetched on a background task, nothing else is reached.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private byte[] data;
        private string failure;
        private AssetBundle bundle;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Finish(null, "Malformed URL: " + url);
            }
            else if (uri.IsFile)
            {
                try
                {
                    Finish(File.ReadAllBytes(uri.LocalPath), null);
                }
                catch (Exception e)
                {
                    Finish(null, "Couldn't open file " + uri.LocalPath + ": " + e.Message);
                }
            }
            else if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.Host == "127.0.0.1")
            {
                Task.Run(() => Fetch(uri, form));
            }
            else
            {
                Finish(null, "Cannot connect to destination host " + uri.Host + " (only 127.0.0.1 is reachable)");
            }
        }

        private async Task Fetch(Uri uri, WWWForm form)
        {
            try
            {
                HttpResponseMessage response;
                if (form != null)
                {
                    response = await client.PostAsync(uri, new FormUrlEncodedContent(form.fields), cancel.Token);
                }
                else
                {
                    response = await client.GetAsync(uri, cancel.Token);
                }
                byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                Finish(body, error);
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
            }
        }

        private void Finish(byte[] body, string error)
        {
            data = body ?? new byte[0];
            failure = error;
            done = true;
        }

        private readonly string url;

        public bool isDone
        {
            get { return done; }
        }

        // Null when the request succeeded.
        public string error
        {
            get { return done ? failure : null; }
        }

        public byte[] bytes
        {
            get { return done ? data : new byte[0]; }
        }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && failure == null)
                {
                    bundle = new AssetBundle(Path.GetFileNameWithoutExtension(url), data);
                }
                return bundle;
            }
        }

        public void Dispose()
        {
            if (!done)
            {
                cancel.Cancel();
            }
        }
    }
}
