// Stand-in for UnityEngine.Networking: UnityWebRequest (GET), UnityWebRequestAsyncOperation, DownloadHandler. Same fetch as WWW: file:// from disk, http(s) over the network.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        volatile bool m_done;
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

        /// <summary>Starts the request; the operation completes on the frame after the answer came (file:// at once).</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its method can't be changed");
            if (method != "GET") throw new NotSupportedException("only GET requests are supported here");
            m_op = new UnityWebRequestAsyncOperation(this);
            WebFetch.Start(url, m_cancel.Token, r =>
            {
                m_result = r;
                if (downloadHandler != null) downloadHandler.m_data = r.Data ?? Array.Empty<byte>();
                m_done = true;
            });
            if (m_done) m_op.Finish();
            else Pending.Add(m_op);
            return m_op;
        }

        public void Dispose()
        {
            if (!m_done) m_cancel.Cancel();
        }

        // Completion is handed to the frame loop, so 'completed' handlers and coroutines resume on the main thread.
        static class Pending
        {
            static readonly List<UnityWebRequestAsyncOperation> s_ops = new List<UnityWebRequestAsyncOperation>();
            static bool s_hooked;
            internal static void Add(UnityWebRequestAsyncOperation op)
            {
                if (!s_hooked) { s_hooked = true; EngineHost.FrameUpdate += Tick; }
                s_ops.Add(op);
            }
            static void Tick()
            {
                foreach (UnityWebRequestAsyncOperation op in s_ops.ToArray())
                    if (op.webRequest.m_done) { s_ops.Remove(op); op.Finish(); }
            }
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
