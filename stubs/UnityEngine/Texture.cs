// Stand-in for the Unity engine: textures. Nothing is rendered, so a texture is a grid of pixels
// that starts black; EncodeToPNG writes a real PNG of it and LoadImage reads the size back.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

        internal void Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.black;
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color; }
        /// <summary>
        /// ReadPixels and Apply do nothing, whereas Unity copies pixels from the active render
        /// target and uploads changes to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }

        /// <summary>
        /// Alpha is always dropped, unlike Unity, which keeps the alpha channel when encoding an
        /// RGBA32 texture.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = m_Height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < m_Width; x++)
                {
                    Color c = m_Pixels[y * m_Width + x];
                    raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255));
                    raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255));
                    raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255));
                }
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, m_Width);
            BigEndian(ihdr, 4, m_Height);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Only the PNG's width and height are read, and the pixels are reset to black, whereas
        /// Unity decodes the pixels and also accepts JPG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            Resize(ReadBigEndian(data, 16), ReadBigEndian(data, 20));
            return true;
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadBigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[4];
            BigEndian(head, 0, data.Length);
            s.Write(head, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(head, 0, (int)~crc);
            s.Write(head, 0, 4);
        }
    }
}
