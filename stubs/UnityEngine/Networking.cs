// Stand-in for the Unity engine's web requests, over real HTTP. When STUB_SERVER is set
// (e.g. http://127.0.0.1:8765), a request goes there with its own path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string name, string value) => fields[name] = value;
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests give up after 10 seconds, and the failure then shows as isNetworkError. Unity's
        /// UnityWebRequest has no timeout unless one is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage request;
        public DownloadHandler downloadHandler = new DownloadHandler();
        /// <summary>
        /// These are settable fields here, filled in by keepWaiting. In Unity they are read-only
        /// properties.
        /// </summary>
        public bool isNetworkError, isHttpError;

        UnityWebRequest(HttpMethod method, string url, HttpContent content)
        {
            var uri = new Uri(url);
            var server = Environment.GetEnvironmentVariable("STUB_SERVER");
            if (!string.IsNullOrEmpty(server)) uri = new Uri(new Uri(server), uri.PathAndQuery);
            request = new HttpRequestMessage(method, uri) { Content = content };
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri, null);
        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest(HttpMethod.Post, uri, new FormUrlEncodedContent(form.fields));
        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);
        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation(this, client.SendAsync(request));
        public void Dispose() => request.Dispose();
    }

    public class DownloadHandler
    {
        public string text = "";
    }

    // Answered at the earliest in the frame after the one it is sent in; then the frame waits until it is done.
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest www;
        readonly Task<HttpResponseMessage> answer;
        readonly int sent = Engine.frames;

        internal UnityWebRequestAsyncOperation(UnityWebRequest www, Task<HttpResponseMessage> answer)
        {
            this.www = www;
            this.answer = answer;
        }

        internal override bool keepWaiting
        {
            get
            {
                if (Engine.frames <= sent + 1) return true;
                try
                {
                    www.downloadHandler.text = answer.Result.Content.ReadAsStringAsync().Result;
                    www.isHttpError = !answer.Result.IsSuccessStatusCode;
                }
                catch (AggregateException) { www.isNetworkError = true; }
                return false;
            }
        }
    }
}
