// Stand-in for UnityEngine (WWW): file:// read from disk, http(s) fetched with HttpClient (the frame waits for the answer), other URLs (jar:, ...) fail as a missing file.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        volatile bool m_done;
        byte[] m_bytes = Array.Empty<byte>();
        string m_error;
        bool m_disposed;

        public WWW(string url)
        {
            this.url = url;
            WebFetch.Start(url, m_cancel.Token, r =>
            {
                m_bytes = r.Data ?? Array.Empty<byte>();
                m_error = r.Error;
                m_done = true;
            });
        }

        public string url { get; }
        public bool isDone => m_done;
        public float progress => m_done ? 1f : 0f;
        public override bool keepWaiting => !m_done;

        /// <summary>Null when the request succeeded.</summary>
        public string error => m_done ? m_error : null;

        public byte[] bytes => m_done && !m_disposed ? m_bytes : Array.Empty<byte>();
        public string text => TextAsset.DecodeText(bytes);

        /// <summary>A new texture each time, sized from the downloaded PNG/JPEG; other data gives Unity's 8x8 "unknown image" size.</summary>
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                LoadImageIntoTexture(tex);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (!texture.LoadImage(bytes)) { texture.m_width = 8; texture.m_height = 8; }
        }

        /// <summary>The clip of the downloaded sound: PCM WAV data is read; other data gives a clip with no samples.</summary>
        public AudioClip GetAudioClip() => AudioClip.FromFileBytes(bytes);
        public AudioClip GetAudioClip(bool threeD) => GetAudioClip();

        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            if (!m_done) m_cancel.Cancel();
        }

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);

        /// <summary>Letters, digits and -_.!~*'() stay; a space becomes '+'; every other byte becomes %XX.</summary>
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s == "") return "";
            var sb = new StringBuilder();
            foreach (byte b in (e ?? Encoding.UTF8).GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!~*'()".IndexOf(c) >= 0) sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>The fetch behind WWW and UnityWebRequest. file:// answers at once; http(s) too: the frame waits
    /// for the answer (at most 15 s), so the answer arrives in step with the simulated time.</summary>
    internal static class WebFetch
    {
        internal struct Result
        {
            public byte[] Data;
            public string Error;      // null on success
            public long Code;         // HTTP status, 0 when nothing answered
            public bool NetworkError; // no answer at all (connection, missing file, unsupported URL)
        }

        static HttpClient s_client;
        static HttpClient Client => s_client ??= new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        internal static void Start(string url, CancellationToken cancel, Action<Result> done)
        {
            if (string.IsNullOrEmpty(url)) { done(Fail("Empty URL")); return; }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { done(ReadFile(url)); return; }
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // jar:file://...!/assets/... lives inside an Android package, which doesn't exist here.
                done(Fail("Cannot open " + url + ": unsupported URL or missing file"));
                return;
            }
            Task.Run(async () =>
            {
                Result r;
                try
                {
                    using (HttpResponseMessage resp = await Client.GetAsync(url, cancel).ConfigureAwait(false))
                    {
                        byte[] data = await resp.Content.ReadAsByteArrayAsync(cancel).ConfigureAwait(false);
                        r = new Result { Data = data, Code = (int)resp.StatusCode };
                        if ((int)resp.StatusCode >= 400) r.Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException) when (!cancel.IsCancellationRequested) { r = Fail("Request timeout"); }
                catch (OperationCanceledException) { r = Fail("Request aborted"); }
                catch (Exception e) { r = Fail(e.InnerException?.Message ?? e.Message); }
                done(r);
            }).Wait();
        }

        static Result ReadFile(string url)
        {
            string path = url.Substring("file://".Length);
            if (path.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) path = path.Substring("localhost".Length);
            path = Uri.UnescapeDataString(path);
            if (path.Length >= 3 && path[0] == '/' && path[2] == ':') path = path.Substring(1); // file:///C:/...
            try { return new Result { Data = File.ReadAllBytes(path), Code = 200 }; }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            { return Fail("Cannot open file " + path + ": " + e.Message); }
        }

        static Result Fail(string error) => new Result { Data = Array.Empty<byte>(), Error = error, NetworkError = true };
    }
}
