// Stand-in for UnityEngine (asset types): TextAsset, Texture, Texture2D (PNG/JPEG size read, PNG written), TextureFormat, Sprite, AudioClip (WAV read), RuntimeAnimatorController, Font, AnimationCurve, Keyframe, Collision2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(Array.Empty<byte>()) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes ?? Array.Empty<byte>(); }

        public byte[] bytes => (byte[])m_bytes.Clone();
        public string text => DecodeText(m_bytes);
        public override string ToString() => text;

        // UTF-8 (a byte order mark is dropped; UTF-16 with a mark is honoured).
        internal static string DecodeText(byte[] b)
        {
            if (b == null || b.Length == 0) return "";
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode.GetString(b, 2, b.Length - 2);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
            return Encoding.UTF8.GetString(b);
        }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get => m_width; set => throw new NotSupportedException("Texture.width can't be set"); }
        public virtual int height { get => m_height; set => throw new NotSupportedException("Texture.height can't be set"); }
    }

    /// <summary>Size and source image are kept; pixels are not decoded (nothing is drawn).</summary>
    public class Texture2D : Texture
    {
        byte[] m_image; // the PNG/JPEG file this texture was loaded from, if any

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored here and no mipmaps are made; in Unity it decides whether the
        /// texture has a mip chain, as mipmapCount shows.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture size can't be negative");
            m_width = width; m_height = height; format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        /// <summary>Takes the size of a PNG or JPEG; anything else leaves the texture as it was and answers false.</summary>
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// markNonReadable is ignored here; in Unity, true makes the texture non-readable, so its
        /// pixel data can't be read back afterward.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || !ImageSize(data, out int w, out int h, out bool png)) return false;
            m_width = w; m_height = h;
            format = png ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            m_image = (byte[])data.Clone();
            return true;
        }

        /// <summary>The loaded PNG as it came, else a PNG of this size with blank (transparent) pixels.</summary>
        public byte[] EncodeToPNG()
        {
            // Unity encodes the texture's current pixels, so its bytes can differ from the loaded
            // file; here the loaded bytes come back unchanged, and any other texture gives
            // transparent pixels.
            if (m_image != null && IsPng(m_image)) return (byte[])m_image.Clone();
            return BlankPng(m_width, m_height);
        }

        /// <summary>The loaded JPEG as it came; without one, the PNG encoding (no JPEG encoder here; LoadImage reads either).</summary>
        public byte[] EncodeToJPG() => EncodeToJPG(75);
        /// <summary>
        /// quality is ignored here; Unity always returns JPEG data encoded at that quality, while
        /// here a texture without a loaded JPEG gives PNG bytes.
        /// </summary>
        public byte[] EncodeToJPG(int quality)
        {
            if (m_image != null && IsJpeg(m_image)) return (byte[])m_image.Clone();
            return EncodeToPNG();
        }

        static bool IsPng(byte[] d) => d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G';
        static bool IsJpeg(byte[] d) => d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8;

        internal static bool ImageSize(byte[] d, out int w, out int h, out bool png)
        {
            w = h = 0; png = false;
            if (IsPng(d))
            {
                png = true;
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (!IsJpeg(d)) return false;
            int i = 2;
            while (i + 9 < d.Length)
            {
                if (d[i] != 0xFF) { i++; continue; }
                byte m = d[i + 1];
                if (m == 0xFF) { i++; continue; }
                if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7)) { i += 2; continue; }
                int len = (d[i + 2] << 8) | d[i + 3];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                {
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return w > 0 && h > 0;
                }
                if (m == 0xDA || m == 0xD9) return false;
                i += 2 + len;
            }
            return false;
        }

        static byte[] BlankPng(int w, int h)
        {
            w = Math.Max(w, 1); h = Math.Max(h, 1);
            var raw = new byte[(w * 4 + 1) * h]; // filter byte 0 + RGBA zeros per row
            byte[] idat;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                idat = ms.ToArray();
            }
            var o = new MemoryStream();
            o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            BE(ihdr, 0, w); BE(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6; // 8-bit RGBA
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", idat); Chunk(o, "IEND", Array.Empty<byte>());
            return o.ToArray();
        }

        static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream o, string type, byte[] data)
        {
            var len = new byte[4]; BE(len, 0, data.Length); o.Write(len, 0, 4);
            var body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Buffer.BlockCopy(data, 0, body, 4, data.Length);
            o.Write(body, 0, body.Length);
            var crc = new byte[4]; BE(crc, 0, (int)Crc32(body)); o.Write(crc, 0, 4);
        }

        static uint[] s_crcTable;
        static uint Crc32(byte[] b)
        {
            if (s_crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte x in b) crc = s_crcTable[(crc ^ x) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public class Sprite : Object
    {
        internal Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.width <= 0 || rect.height <= 0
                || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError($"Could not create a sprite ({rect.x}, {rect.y}, {rect.width}, {rect.height}) from a {texture.width}x{texture.height} texture.");
                return null;
            }
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }

    /// <summary>Sound data is kept only for PCM WAV files; other clips know nothing but their name.</summary>
    public class AudioClip : Object
    {
        float[] m_data = Array.Empty<float>(); // interleaved samples
        internal AudioClip() { }

        public int channels { get; private set; }
        public int frequency { get; private set; }
        public int samples => channels > 0 ? m_data.Length / channels : 0;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (channels == 0) return false;
            int start = offsetSamples * channels;
            // Reads past the end of the clip are filled with 0 here; Unity wraps around and
            // continues reading from the start of the clip.
            for (int i = 0; i < data.Length; i++)
                data[i] = start + i < m_data.Length ? m_data[start + i] : 0f;
            return true;
        }

        // A PCM WAV (8, 16, 24 or 32 bit) is read; any other data gives an empty clip.
        internal static AudioClip FromFileBytes(byte[] b)
        {
            var clip = new AudioClip();
            if (b == null || b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return clip;
            int pos = 12, fmt = 0, ch = 0, rate = 0, bits = 0;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                int body = pos + 8;
                if (size < 0 || body + size > b.Length) size = b.Length - body;
                if (id == "fmt " && size >= 16)
                {
                    fmt = BitConverter.ToInt16(b, body); ch = BitConverter.ToInt16(b, body + 2);
                    rate = BitConverter.ToInt32(b, body + 4); bits = BitConverter.ToInt16(b, body + 14);
                }
                else if (id == "data" && fmt == 1 && ch > 0 && bits % 8 == 0 && bits > 0)
                {
                    int bps = bits / 8, n = size / bps;
                    var d = new float[n - n % ch];
                    for (int i = 0; i < d.Length; i++)
                    {
                        int at = body + i * bps;
                        d[i] = bits == 8 ? (b[at] - 128) / 128f
                             : bits == 16 ? BitConverter.ToInt16(b, at) / 32768f
                             : bits == 24 ? ((b[at] | (b[at + 1] << 8) | ((sbyte)b[at + 2] << 16))) / 8388608f
                             : BitConverter.ToInt32(b, at) / 2147483648f;
                    }
                    clip.m_data = d; clip.channels = ch; clip.frequency = rate;
                    break;
                }
                pos = body + size + (size & 1);
            }
            return clip;
        }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>A font asset: only its name; no glyphs are drawn.</summary>
    public class Font : Object { }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Keys joined by straight lines (no tangents); before the first and after the last key the end values hold.</summary>
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> m_keys = new List<Keyframe>();
        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null) m_keys.AddRange(keys);
            m_keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>
        /// Unity interpolates between keys with cubic Hermite curves that use each key's tangents,
        /// so values between keys differ from this straight-line result; with keys (0, 0) and (1,
        /// 10), time 0.25 gives 2.5 here.
        /// </summary>
        public float Evaluate(float time)
        {
            if (m_keys.Count == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            for (int i = 1; i < m_keys.Count; i++)
            {
                Keyframe a = m_keys[i - 1], b = m_keys[i];
                if (time <= b.time)
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
            }
            return m_keys[m_keys.Count - 1].value;
        }
    }

    /// <summary>Contact data handed to OnCollision*2D. No physics runs here, so only a caller (a test) makes one.</summary>
    public class Collision2D
    {
        public Collision2D() { }
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }
}
