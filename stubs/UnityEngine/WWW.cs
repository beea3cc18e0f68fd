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

        public string url { get; }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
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

        public float progress { get { return isDone ? 1f : 0f; } }

        public string error { get { return isDone ? failure : null; } }

        public byte[] bytes { get { return isDone ? body : new byte[0]; } }

        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : ""; } }

        public Dictionary<string, string> responseHeaders { get { return isDone ? headers : new Dictionary<string, string>(); } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        public void Dispose() { }
    }
}
