// Stand-in for the engine's WWW (UnityEngine): a real HTTP GET through HttpClient. The proxy that the
// variable http_proxy (or HTTP_PROXY) names is used, so that a run or a test points the requests at
// a server on this machine.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A request started when made; a coroutine that yields it waits until it is done.</summary>
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task request;

        public string url { get; }
        /// <summary>Null when the request succeeded; else what went wrong.</summary>
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public bool isDone => request.IsCompleted;
        public override bool keepWaiting => !isDone;

        public WWW(string url)
        {
            this.url = url;
            request = Get();
        }

        /// <summary>Frees the request; the stand-in's client is already freed when the request ends.</summary>
        public void Dispose() { }

        private async Task Get()
        {
            try
            {
                using var client = new HttpClient(Handler()) { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        private static HttpClientHandler Handler()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            return string.IsNullOrEmpty(proxy)
                ? new HttpClientHandler { UseProxy = false }
                : new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true };
        }
    }
}
