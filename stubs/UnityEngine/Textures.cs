// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Texture, Texture2D (keeps its pixels; PNG is really encoded and, for 8-bit RGB/RGBA, decoded), RenderTexture, Cubemap.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
        DefaultHDR = 9
    }

    public enum RenderTextureReadWrite
    {
        Default = 0,
        Linear = 1,
        sRGB = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        int m_width;
        int m_height;
        bool m_mipmap;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            m_width = Math.Max(width, 0);
            m_height = Math.Max(height, 0);
            m_pixels = new Color[m_width * m_height];
            this.format = format;
            m_mipmap = mipmap;
        }

        public override int width { get { return m_width; } }
        public override int height { get { return m_height; } }
        public TextureFormat format { get; private set; }

        protected override Object CloneObject()
        {
            Texture2D copy = (Texture2D)base.CloneObject();
            copy.m_pixels = (Color[])m_pixels.Clone();
            return copy;
        }

        public int mipmapCount
        {
            get { return m_mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(Math.Max(m_width, m_height), 1), 2)) : 1; }
        }

        int Index(int x, int y)
        {
            x = wrapMode == TextureWrapMode.Repeat ? ((x % m_width) + m_width) % m_width : Mathf.Clamp(x, 0, m_width - 1);
            y = wrapMode == TextureWrapMode.Repeat ? ((y % m_height) + m_height) % m_height : Mathf.Clamp(y, 0, m_height - 1);
            return y * m_width + x;
        }

        public Color GetPixel(int x, int y) { return m_pixels.Length == 0 ? Color.clear : m_pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { if (m_pixels.Length > 0) m_pixels[Index(x, y)] = color; }

        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * m_width - 0.5f, fy = v * m_height - 0.5f;
            int x = Mathf.FloorToInt(fx), y = Mathf.FloorToInt(fy);
            float tx = fx - x, ty = fy - y;
            Color bottom = Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
            Color top = Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        public Color[] GetPixels() { return GetPixels(0, 0, m_width, m_height); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return GetPixels(x, y, blockWidth, blockHeight, 0); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; ++j)
            {
                for (int i = 0; i < blockWidth; ++i)
                    block[j * blockWidth + i] = m_pixels[(y + j) * m_width + x + i];
            }
            return block;
        }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_width, m_height, colors, 0); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; ++j)
            {
                for (int i = 0; i < blockWidth; ++i)
                    m_pixels[(y + j) * m_width + x + i] = colors[j * blockWidth + i];
            }
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }

        // the pixels are kept as they are; a resized texture starts over with clear pixels, as in Unity
        public bool Resize(int width, int height) { return Resize(width, height, format, m_mipmap); }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            m_width = Math.Max(width, 0);
            m_height = Math.Max(height, 0);
            m_pixels = new Color[m_width * m_height];
            this.format = format;
            m_mipmap = hasMipMap;
            return true;
        }

        // reads from the screen or the active render texture, which hold nothing drawn: the block becomes clear
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int j = 0; j < (int)source.height && destY + j < m_height; ++j)
            {
                for (int i = 0; i < (int)source.width && destX + i < m_width; ++i)
                    m_pixels[(destY + j) * m_width + destX + i] = Color.clear;
            }
        }

        // the textures laid side by side in rows, the atlas growing to at most maximumAtlasSize
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            int x = 0, y = 0, rowHeight = 0, w = 0;
            int[] px = new int[textures.Length], py = new int[textures.Length];
            for (int i = 0; i < textures.Length; ++i)
            {
                if (x > 0 && x + textures[i].width > maximumAtlasSize)
                {
                    x = 0;
                    y += rowHeight + padding;
                    rowHeight = 0;
                }
                px[i] = x;
                py[i] = y;
                x += textures[i].width + padding;
                w = Math.Max(w, x - padding);
                rowHeight = Math.Max(rowHeight, textures[i].height);
            }
            int h = y + rowHeight;
            Resize(Math.Max(w, 1), Math.Max(h, 1));
            Rect[] rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; ++i)
            {
                Texture2D t = textures[i];
                SetPixels(px[i], py[i], t.width, t.height, t.GetPixels());
                rects[i] = new Rect((float)px[i] / m_width, (float)py[i] / m_height, (float)t.width / m_width, (float)t.height / m_height);
            }
            return rects;
        }

        // PNG, 8-bit RGBA, rows from the top as PNG wants
        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[m_height * (1 + m_width * 4)];
            for (int row = 0; row < m_height; ++row)
            {
                int o = row * (1 + m_width * 4);
                for (int i = 0; i < m_width; ++i)
                {
                    Color32 c = m_pixels[(m_height - 1 - row) * m_width + i];
                    raw[o + 1 + i * 4] = c.r;
                    raw[o + 2 + i * 4] = c.g;
                    raw[o + 3 + i * 4] = c.b;
                    raw[o + 4 + i * 4] = c.a;
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteBE(header, 0, m_width);
            WriteBE(header, 4, m_height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw, 0, raw.Length);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // JPEG is not encoded here
        public byte[] EncodeToJPG() { return null; }
        public byte[] EncodeToJPG(int quality) { return null; }

        // takes a non-interlaced 8-bit RGB or RGBA PNG; anything else is refused
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80)
                return false;
            int w = 0, h = 0, channels = 0, pos = 8;
            MemoryStream idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = ReadBE(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    w = ReadBE(data, pos + 8);
                    h = ReadBE(data, pos + 12);
                    channels = data[pos + 17] == 6 ? 4 : data[pos + 17] == 2 ? 3 : 0;
                    if (data[pos + 16] != 8 || data[pos + 20] != 0 || channels == 0)
                        return false;
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, pos + 8, len);
                }
                pos += 12 + len;
            }
            if (w <= 0 || h <= 0)
                return false;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(new MemoryStream(idat.ToArray()), CompressionMode.Decompress))
                zs.CopyTo(raw);
            byte[] r = raw.ToArray();
            int stride = w * channels;
            if (r.Length < h * (stride + 1))
                return false;
            byte[] prev = new byte[stride], cur = new byte[stride];
            Resize(w, h);
            for (int row = 0; row < h; ++row)
            {
                int filter = r[row * (stride + 1)];
                for (int i = 0; i < stride; ++i)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int pred = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    cur[i] = (byte)(r[row * (stride + 1) + 1 + i] + pred);
                }
                for (int i = 0; i < w; ++i)
                {
                    byte alpha = channels == 4 ? cur[i * 4 + 3] : (byte)255;
                    m_pixels[(h - 1 - row) * w + i] = new Color32(cur[i * channels], cur[i * channels + 1], cur[i * channels + 2], alpha);
                }
                byte[] t = prev;
                prev = cur;
                cur = t;
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        static int ReadBE(byte[] b, int o) { return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3]; }

        static void WriteBE(byte[] b, int o, int v)
        {
            b[o] = (byte)(v >> 24);
            b[o + 1] = (byte)(v >> 16);
            b[o + 2] = (byte)(v >> 8);
            b[o + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteBE(head, 0, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; ++i)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; ++k)
                    crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            WriteBE(tail, 0, (int)~crc);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            s.Write(tail, 0, 4);
        }
    }

    public sealed class Cubemap : Texture
    {
        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            width = height = size;
        }
    }

    public struct RenderBuffer
    {
    }

    public sealed class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_temporary = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
            sRGB = readWrite != RenderTextureReadWrite.Linear;
        }

        public static RenderTexture active { get; set; }
        public static bool enabled { get; set; } = true;

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool sRGB { get; private set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool generateMips { get; set; } = true;
        public bool isCubemap { get; set; }
        public bool isVolume { get; set; }
        public int volumeDepth { get; set; }
        public bool enableRandomWrite { get; set; }
        public bool isPowerOfTwo { get { return (width & (width - 1)) == 0 && (height & (height - 1)) == 0; } set { } }
        public RenderBuffer colorBuffer { get { return new RenderBuffer(); } }
        public RenderBuffer depthBuffer { get { return new RenderBuffer(); } }

        bool m_created;

        public bool Create() { m_created = true; return true; }
        public bool IsCreated() { return m_created; }
        public void Release() { m_created = false; }
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
        public void MarkRestoreExpected() { }
        public Vector2 GetTexelOffset() { return Vector2.zero; }
        public void SetGlobalShaderProperty(string propertyName) { Shader.SetGlobalTexture(propertyName, this); }
        public static bool SupportsStencil(RenderTexture rt) { return rt != null && rt.depth >= 24; }

        public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return GetTemporary(width, height, depthBuffer, format, RenderTextureReadWrite.Default); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return GetTemporary(width, height, depthBuffer, format, readWrite, 1); }

        // a released temporary texture of the same description is handed out again
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
        {
            foreach (RenderTexture rt in s_temporary)
            {
                if (rt && rt.width == width && rt.height == height && rt.depth == depthBuffer && rt.format == format && rt.antiAliasing == antiAliasing)
                {
                    s_temporary.Remove(rt);
                    return rt;
                }
            }
            return new RenderTexture(width, height, depthBuffer, format, readWrite) { antiAliasing = antiAliasing };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !s_temporary.Contains(temp))
                s_temporary.Add(temp);
        }
    }
}
