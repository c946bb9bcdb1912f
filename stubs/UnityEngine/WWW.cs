// Stand-in for Unity's WWW: a real HTTP GET through HttpClient (which honours the http_proxy setting); a
// coroutine that yields it resumes when the request ends; with no network it ends with an error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        private readonly Task<string> m_Request;

        public WWW(string url)
        {
            this.url = url;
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
