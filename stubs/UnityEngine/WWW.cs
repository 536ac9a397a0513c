// Stand-in for UnityEngine.WWW: a real HTTP request (GET, or POST with data) through System.Net.Http that a coroutine
// can yield on. UNITY_WWW_HOST_OVERRIDE ("host:port") sends every request to that host and port instead.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task task;
        private byte[] data = new byte[0];

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Send(Redirect(url), postData, headers);
        }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        public override bool keepWaiting => !isDone;

        public byte[] bytes => isDone ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);

        /// <summary>
        /// Here this does nothing and the request runs on to its end, while Unity's Dispose aborts
        /// a request still in progress.
        /// </summary>
        public void Dispose()
        {
        }

        private static string Redirect(string url)
        {
            string hostPort = Environment.GetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE");
            if (string.IsNullOrEmpty(hostPort) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                return url;
            }
            var builder = new UriBuilder(uri) { Scheme = "http" };
            string[] parts = hostPort.Split(':');
            builder.Host = parts[0];
            builder.Port = parts.Length > 1 ? int.Parse(parts[1]) : 80;
            return builder.Uri.ToString();
        }

        private async Task Send(string target, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        {
                            request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false);
                foreach (var h in response.Headers)
                {
                    responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                }
                data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }
    }
}
