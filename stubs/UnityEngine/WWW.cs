// Stand-in for the Unity engine: a plain library that lets the project's scripts run outside Unity.
// It is not Unity. This file: WWW, a real HTTP request made on a background thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        // The system proxy (HTTP_PROXY / http_proxy, NO_PROXY) is honoured, except for loopback addresses, which
        // .NET's environment proxy would otherwise send through the proxy too: the game's server is reached directly.
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = true,
            Proxy = new LoopbackBypass(HttpClient.DefaultProxy),
        }) { Timeout = TimeSpan.FromSeconds(30) };

        volatile bool done;
        string _text = "", _error;

        public bool isDone { get { return done; } }
        // The reply's body; empty until the reply is in, and when the request failed.
        public string text { get { return done ? _text : ""; } }
        // Null on a 2xx reply, else a message such as "404 Not Found".
        public string error { get { return done ? _error : null; } }

        public WWW(string url) : this(url, null, null) { }

        // With postData a POST of that body and headers (Content-Type goes on the content), else a GET.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            lock (EngineHost.pendingWWW) EngineHost.pendingWWW.Add(this);
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage reply = await client.SendAsync(request))
                {
                    _text = await reply.Content.ReadAsStringAsync();
                    _error = reply.IsSuccessStatusCode ? null : (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                _text = "";
                _error = ex is TaskCanceledException ? "Request timeout" : ex.GetBaseException().Message;
            }
            done = true;
            lock (EngineHost.pendingWWW) EngineHost.pendingWWW.Remove(this);
        }

        sealed class LoopbackBypass : IWebProxy
        {
            readonly IWebProxy inner;
            public LoopbackBypass(IWebProxy inner) { this.inner = inner; }
            public ICredentials Credentials { get { return inner.Credentials; } set { inner.Credentials = value; } }
            public Uri GetProxy(Uri destination) { return inner.GetProxy(destination); }
            public bool IsBypassed(Uri host) { return host.IsLoopback || inner.IsBypassed(host); }
        }
    }
}
