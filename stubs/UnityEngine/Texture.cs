// Stand-in for Unity's textures (Texture, Texture2D, RenderTexture, ImageConversion): real pixels in memory, real PNG files.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, RGB565 = 4 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        // Pixels bottom row first, as Unity orders them.
        internal Color32[] pixels = new Color32[0];
        internal int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        protected Texture() { }

        internal void Resize(int width, int height)
        {
            var next = new Color32[Math.Max(0, width) * Math.Max(0, height)];
            for (int y = 0; y < Math.Min(h, height); y++)
                for (int x = 0; x < Math.Min(w, width); x++)
                    next[y * width + x] = pixels[y * w + x];
            pixels = next; w = width; h = height;
        }

        internal Color32 Pixel(int x, int y)
        {
            if (w == 0 || h == 0) return new Color32(0, 0, 0, 0);
            if (wrapMode == TextureWrapMode.Clamp) { x = Math.Clamp(x, 0, w - 1); y = Math.Clamp(y, 0, h - 1); }
            else { x = ((x % w) + w) % w; y = ((y % h) + h) % h; }
            return pixels[y * w + x];
        }
    }

    public class Texture2D : Texture
    {
        internal TextureFormat format;

        // Formats without alpha read back opaque.
        Color32 Stored(Color32 c)
        {
            // RGB565 keeps full 8-bit channels here, whereas Unity stores 5, 6 and 5 bits, so
            // values read back can differ.
            if (format == TextureFormat.RGB24 || format == TextureFormat.RGB565) c.a = 255;
            return c;
        }

        // Resources.Load gives this blank 2x2 texture for missing art.
        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored here; no mipmap levels are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.format = format;
            Resize(width, height);
        }

        public Color GetPixel(int x, int y) { return Pixel(x, y); }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = Stored(color);
        }
        /// <summary>
        /// Empty here because pixels live only in memory, whereas Unity's Apply uploads them to the
        /// GPU.
        /// </summary>
        public void Apply() { }

        // Reads from the active render texture; with none, the screen, which holds blank pixels here.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    // Source pixels outside the render texture come back as opaque black here,
                    // whereas Unity reports a read out of bounds.
                    Color32 c = from != null && sx >= 0 && sy >= 0 && sx < from.w && sy < from.h ? from.pixels[sy * from.w + sx] : new Color32(0, 0, 0, 255);
                    int dx = destX + i, dy = destY + j;
                    if (dx >= 0 && dy >= 0 && dx < w && dy < h) pixels[dy * w + dx] = Stored(c);
                }
        }

        public byte[] EncodeToPNG() { return ImageConversion.EncodeToPNG(this); }
        public bool LoadImage(byte[] data) { return ImageConversion.LoadImage(this, data); }
    }

    public class RenderTexture : Texture
    {
        static RenderTexture() { PlayerLoop.Resetting += () => active = null; }
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        /// <summary>
        /// Depth, format and readWrite are ignored here; only the size is kept.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            Resize(width, height);
        }

        /// <summary>
        /// Always reports success here and allocates nothing.
        /// </summary>
        public bool Create() { return true; }
        public void Release() { pixels = new Color32[w * h]; }

        /// <summary>
        /// Always makes a new texture here, whereas Unity reuses pooled ones handed back by
        /// ReleaseTemporary.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
    }

    public static class ImageConversion
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static byte[] EncodeToPNG(Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = tex.pixels[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);

            var png = new MemoryStream();
            png.Write(Signature);
            var ihdr = new byte[13];
            WriteInt(ihdr, 0, w); WriteInt(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Reads 8-bit greyscale, RGB, RGBA and palette PNGs without interlacing; the texture takes the image's size.
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            // JPEG data returns false here, whereas Unity's LoadImage also decodes JPG.
            if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
            int w = 0, h = 0, type = 0, depth = 0, interlace = 0;
            byte[] palette = null, alpha = null;
            var idat = new MemoryStream();
            for (int p = 8; p + 8 <= data.Length;)
            {
                int len = ReadInt(data, p);
                string name = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
                int at = p + 8;
                if (name == "IHDR") { w = ReadInt(data, at); h = ReadInt(data, at + 4); depth = data[at + 8]; type = data[at + 9]; interlace = data[at + 12]; }
                else if (name == "PLTE") palette = data.AsSpan(at, len).ToArray();
                else if (name == "tRNS") alpha = data.AsSpan(at, len).ToArray();
                else if (name == "IDAT") idat.Write(data, at, len);
                else if (name == "IEND") break;
                p = at + len + 4;
            }
            int channels = type == 0 ? 1 : type == 2 ? 3 : type == 3 ? 1 : type == 4 ? 2 : type == 6 ? 4 : 0;
            if (depth != 8 || interlace != 0 || channels == 0 || w <= 0 || h <= 0) return false;

            var raw = new MemoryStream();
            idat.Position = 0;
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            byte[] bytes = raw.ToArray();
            int stride = w * channels;
            var prev = new byte[stride];
            var line = new byte[stride];
            tex.Resize(w, h);
            tex.format = type == 4 || type == 6 || alpha != null ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            for (int row = 0; row < h; row++)
            {
                int start = row * (stride + 1);
                byte filter = bytes[start];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int x = bytes[start + 1 + i];
                    switch (filter)
                    {
                        case 1: x += a; break;
                        case 2: x += b; break;
                        case 3: x += (a + b) / 2; break;
                        case 4:
                            int pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
                            x += pa <= pb && pa <= pc ? a : pb <= pc ? b : c; break;
                    }
                    line[i] = (byte)x;
                }
                int y = h - 1 - row;
                for (int i = 0; i < w; i++)
                {
                    int o = i * channels;
                    Color32 col;
                    if (type == 6) col = new Color32(line[o], line[o + 1], line[o + 2], line[o + 3]);
                    else if (type == 2) col = new Color32(line[o], line[o + 1], line[o + 2], 255);
                    else if (type == 4) col = new Color32(line[o], line[o], line[o], line[o + 1]);
                    else if (type == 0) col = new Color32(line[o], line[o], line[o], 255);
                    else
                    {
                        int k = line[o] * 3;
                        col = new Color32(palette[k], palette[k + 1], palette[k + 2], alpha != null && line[o] < alpha.Length ? alpha[line[o]] : (byte)255);
                    }
                    tex.pixels[y * w + i] = col;
                }
                var t = prev; prev = line; line = t;
            }
            return true;
        }

        static void Chunk(Stream s, string name, byte[] body)
        {
            var head = new byte[4];
            WriteInt(head, 0, body.Length);
            s.Write(head);
            var typed = new byte[4 + body.Length];
            System.Text.Encoding.ASCII.GetBytes(name, 0, 4, typed, 0);
            body.CopyTo(typed, 4);
            s.Write(typed);
            WriteInt(head, 0, (int)Crc(typed));
            s.Write(head);
        }

        static uint Crc(byte[] bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }
}
