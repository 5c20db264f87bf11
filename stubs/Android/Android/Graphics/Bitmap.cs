// Stand-in for the Android host (Android.Graphics.Bitmap, BitmapFactory, AndroidBitmap): written from this app's calls.
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Android.Graphics
{
    /// <summary>
    /// A decoded bitmap has no pixels: it keeps the encoded bytes it was read from and writes them back on Compress.
    /// A bitmap made with CreateBitmap(width, height, config) has pixels a Canvas draws on, written as PNG.
    /// </summary>
    public partial class Bitmap : Java.Lang.Object
    {
        internal byte[] StandInData;
        internal int[] StandInPixels;
        internal int PixelWidth;
        internal int PixelHeight;

        public int Width { get; internal set; }

        public int Height { get; internal set; }

        public bool IsRecycled { get; private set; }

        public void Recycle()
        {
            IsRecycled = true;
        }

        /// <summary>
        /// Format and quality are ignored: the stored bytes, or the PNG of drawn pixels, are
        /// written as they are, so asking for JPEG can give PNG, unlike Android.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            byte[] data = StandInData ?? (StandInPixels != null ? EncodePng(StandInPixels, PixelWidth, PixelHeight) : null);
            if (data != null)
            {
                stream.Write(data, 0, data.Length);
            }
            stream.Flush();
            return true;
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
        {
            return Task.FromResult(Compress(format, quality, stream));
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            // Sizes below 1 become 1 here; Android throws IllegalArgumentException.
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            return new Bitmap { Width = width, Height = height, PixelWidth = width, PixelHeight = height, StandInPixels = new int[width * height] };
        }

        /// <summary>
        /// x, y, the matrix and filter are ignored: the copy shares the source's data and only
        /// reports the new size.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            return Copy(source, width, height);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return Copy(src, dstWidth, dstHeight);
        }

        static Bitmap Copy(Bitmap source, int width, int height)
        {
            return new Bitmap
            {
                StandInData = source.StandInData,
                StandInPixels = source.StandInPixels,
                PixelWidth = source.PixelWidth,
                PixelHeight = source.PixelHeight,
                Width = width,
                Height = height
            };
        }

        /// <summary>A plain PNG (8-bit RGBA, no filtering) of the pixels.</summary>
        static byte[] EncodePng(int[] argb, int width, int height)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int c = argb[y * width + x];
                        int o = 1 + x * 4;
                        row[o] = (byte)(c >> 16);
                        row[o + 1] = (byte)(c >> 8);
                        row[o + 2] = (byte)c;
                        row[o + 3] = (byte)(c >> 24);
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(data, 0, data.Length, Crc(head, 4, 4, 0xFFFFFFFF));
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(byte[] b, int offset, int length, uint crc)
        {
            for (int i = offset; i < offset + length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        static void BigEndian(byte[] b, int offset, int value)
        {
            b[offset] = (byte)(value >> 24);
            b[offset + 1] = (byte)(value >> 16);
            b[offset + 2] = (byte)(value >> 8);
            b[offset + 3] = (byte)value;
        }

        public partial class Config : Java.Lang.Enum
        {
            Config(string name) : base(name)
            {
            }

            public static Config Argb8888 { get; } = new Config("ARGB_8888");
        }

        public partial class CompressFormat : Java.Lang.Enum
        {
            CompressFormat(string name) : base(name)
            {
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");

            public static CompressFormat Png { get; } = new CompressFormat("PNG");
        }
    }

    public partial class BitmapFactory : Java.Lang.Object
    {
        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName)
        {
            return DecodeFile(pathName, null);
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (string.IsNullOrEmpty(pathName) || !File.Exists(pathName))
            {
                return null;
            }
            return DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length, opts);
        }

        public static Task<Bitmap> DecodeFileAsync(string pathName)
        {
            return Task.Run(() => DecodeFile(pathName, null));
        }

        public static Task<Bitmap> DecodeFileAsync(string pathName, Options opts)
        {
            return Task.Run(() => DecodeFile(pathName, opts));
        }

        public static Bitmap DecodeStream(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            var data = buffer.ToArray();
            return DecodeByteArray(data, 0, data.Length, null);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return DecodeByteArray(data, offset, length, null);
        }

        /// <summary>
        /// Width and height come from the PNG/JPEG/GIF header (1x1 when unknown); an empty input gives null.
        /// With InJustDecodeBounds only OutWidth/OutHeight are filled and null is returned, as on Android.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            if (data == null || length <= 0)
            {
                return null;
            }
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            ReadSize(bytes, out int width, out int height);
            // Any InSampleSize above 1 divides the size as given; Android rounds it down to a
            // power of two.
            int sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
            width = Math.Max(1, width / sample);
            height = Math.Max(1, height / sample);
            if (opts != null)
            {
                opts.OutWidth = width;
                opts.OutHeight = height;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }
            }
            // Bytes that hold no image still give a 1x1 bitmap here; Android returns null.
            return new Bitmap { StandInData = bytes, Width = width, Height = height };
        }

        static void ReadSize(byte[] d, out int width, out int height)
        {
            width = 1;
            height = 1;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
            }
            else if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                width = d[6] | (d[7] << 8);
                height = d[8] | (d[9] << 8);
            }
            else if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                // Walk the JPEG segments up to the first start-of-frame marker.
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        return;
                    }
                    int marker = d[i + 1];
                    if (marker == 0xFF)
                    {
                        i++;
                        continue;
                    }
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return;
                    }
                    if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                    {
                        i += 2;
                        continue;
                    }
                    i += 2 + ((d[i + 2] << 8) | d[i + 3]);
                }
            }
        }
    }

    public struct AndroidBitmapInfo
    {
        public uint Width;
        public uint Height;
    }

    public static class AndroidBitmap
    {
        public static AndroidBitmapInfo GetBitmapInfo(this Bitmap bitmap)
        {
            return new AndroidBitmapInfo { Width = (uint)bitmap.Width, Height = (uint)bitmap.Height };
        }
    }
}
