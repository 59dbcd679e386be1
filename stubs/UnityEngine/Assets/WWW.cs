// Stand-in for UnityEngine (WWW): file:// read from disk, http(s) answered from the folder that the setting GAME_REMOTE_FILES names (else offline), other URLs (jar:, ...) fail as a missing file.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_bytes;
        readonly string m_error;
        bool m_disposed;

        /// <summary>The answer comes at once (see WebFetch).</summary>
        public WWW(string url)
        {
            this.url = url;
            WebFetch.Result r = WebFetch.Start(url);
            m_bytes = r.Data ?? Array.Empty<byte>();
            m_error = r.Error;
        }

        public string url { get; }
        public bool isDone => true;
        public float progress => 1f;
        public override bool keepWaiting => false;

        /// <summary>Null when the request succeeded.</summary>
        public string error => m_error;

        public byte[] bytes => !m_disposed ? m_bytes : Array.Empty<byte>();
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
            m_disposed = true;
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

    /// <summary>The fetch behind WWW and UnityWebRequest; every request answers at once. file:// reads the file;
    /// http(s) is the stand-in for the game's file storage: with the setting GAME_REMOTE_FILES naming a folder, the
    /// answer is the file of that folder named by the URL's last path segment, URL-decoded, or a 404 when there is
    /// none; without it the request fails as offline. No request goes to the network.</summary>
    internal static class WebFetch
    {
        internal struct Result
        {
            public byte[] Data;
            public string Error;      // null on success
            public long Code;         // HTTP status, 0 when nothing answered
            public bool NetworkError; // no answer at all (offline, missing file, unsupported URL)
        }

        internal static Result Start(string url)
        {
            if (string.IsNullOrEmpty(url)) return Fail("Empty URL");
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return ReadFile(url);
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // jar:file://...!/assets/... lives inside an Android package, which doesn't exist here.
                return Fail("Cannot open " + url + ": unsupported URL or missing file");
            }
            string folder = Environment.GetEnvironmentVariable("GAME_REMOTE_FILES");
            if (string.IsNullOrEmpty(folder)) return Fail("Cannot resolve destination host");
            // ".../o/Android%2Fcakeshop.unity3d?alt=media&token=..." names cakeshop.unity3d.
            string path = Uri.UnescapeDataString(url.Split('?', '#')[0]);
            string file = Path.Combine(folder, path.Substring(path.LastIndexOf('/') + 1));
            if (!File.Exists(file)) return new Result { Data = Array.Empty<byte>(), Error = "404 Not Found", Code = 404 };
            return new Result { Data = File.ReadAllBytes(file), Code = 200 };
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
