// Stand-in for UnityEngine.WWW (Unity engine): an HTTP request through HttpClient (GET, or POST with a body and headers).
// error reads "404 Not Found"; responseHeaders are keyed in upper case.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        // Cookies are the scripts' own business, as with the engine's WWW.
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });
        readonly Task task;
        byte[] body = new byte[0];
        string failure;
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                {
                    if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        if (request.Content == null) request.Content = new ByteArrayContent(new byte[0]);
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            task = Send(request);
            EngineLoop.requests.Add(task);
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    var received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    headers = received;
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
            }
            finally
            {
                request.Dispose();
            }
        }

        public bool isDone { get { return task.IsCompleted; } }

        public override bool keepWaiting { get { return !isDone; } }

        public string error { get { return isDone ? failure : null; } }

        public byte[] bytes { get { return isDone ? body : new byte[0]; } }

        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : ""; } }

        // The downloaded image as a texture, sized from its PNG header (0 x 0 for anything else).
        public Texture2D texture
        {
            get
            {
                // This stub reads only the size, and only from PNG. Unity's texture also decodes
                // the pixels, and JPEG too.
                var t = new Texture2D();
                byte[] b = bytes;
                if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    t.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                    t.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                }
                return t;
            }
        }

        public Dictionary<string, string> responseHeaders { get { return isDone ? headers : new Dictionary<string, string>(); } }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        /// <summary>
        /// Does nothing in this stub. Unity's Dispose aborts an unfinished download.
        /// </summary>
        public void Dispose() { }
    }
}
