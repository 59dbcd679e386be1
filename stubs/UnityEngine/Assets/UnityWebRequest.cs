// Stand-in for UnityEngine.Networking: UnityWebRequest (GET), UnityWebRequestAsyncOperation, DownloadHandler. Same fetch as WWW: file:// from disk, http(s) from the GAME_REMOTE_FILES folder (else offline).
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        bool m_done;
        WebFetch.Result m_result;
        UnityWebRequestAsyncOperation m_op;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone => m_done;
        public long responseCode => m_done ? m_result.Code : 0;
        public bool isNetworkError => m_done && m_result.NetworkError;
        public bool isHttpError => m_done && !m_result.NetworkError && m_result.Code >= 400;
        public string error => !m_done ? null : m_result.NetworkError ? m_result.Error : m_result.Code >= 400 ? "HTTP/1.1 " + m_result.Error : null;

        /// <summary>Sends the request; the answer comes at once (see WebFetch), and the operation completes with it.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its method can't be changed");
            // Unity also sends POST, PUT, HEAD and other methods. This stub throws
            // NotSupportedException for any method but GET.
            if (method != "GET") throw new NotSupportedException("only GET requests are supported here");
            m_op = new UnityWebRequestAsyncOperation(this);
            m_result = WebFetch.Start(url);
            if (downloadHandler != null) downloadHandler.m_data = m_result.Data ?? Array.Empty<byte>();
            m_done = true;
            m_op.Finish();
            return m_op;
        }

        /// <summary>
        /// Unity frees the request and, by default, its handlers here. This empty body frees
        /// nothing, so the results can still be read afterwards.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        internal void Finish() => Complete();
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_data = Array.Empty<byte>();
        public byte[] data => m_data;
        public string text => TextAsset.DecodeText(m_data);
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}
