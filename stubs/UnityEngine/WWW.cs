// Stand-in for Unity's WWW: a real HTTP GET through HttpClient, through the proxy that the http_proxy setting
// names; a coroutine that yields it resumes when the request ends; with no network it ends with an error.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static HttpClient s_Client;
        private static string s_Proxy;
        private readonly Task<string> m_Request;

        public WWW(string url)
        {
            this.url = url;
            // HttpClient reads http_proxy once per process; a setting changed since (a test sets it) gets a new client.
            var proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (s_Client == null || proxy != s_Proxy)
            {
                s_Proxy = proxy;
                var handler = new HttpClientHandler();
                if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new WebProxy(proxy);
                s_Client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(15) };
            }
            m_Request = s_Client.GetStringAsync(url);
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }

        public string error
        {
            get
            {
                if (!isDone) return null;
                if (m_Request.IsFaulted) return m_Request.Exception.GetBaseException().Message;
                return m_Request.IsCanceled ? "Request timed out" : null;
            }
        }

        public string text { get { return isDone && error == null ? m_Request.Result : ""; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }

        public void Dispose() { }
    }
}
