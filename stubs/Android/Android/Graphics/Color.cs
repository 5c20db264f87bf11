// Stand-in for the Android host (Android.Graphics.Color): written from this app's calls.
namespace Android.Graphics
{
    /// <summary>
    /// An ARGB value. Converts to int implicitly; there is deliberately no implicit conversion from int.
    /// </summary>
    public partial struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            argb = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
        }

        public byte A => (byte)(argb >> 24);

        public byte R => (byte)(argb >> 16);

        public byte G => (byte)(argb >> 8);

        public byte B => (byte)argb;

        public int ToArgb()
        {
            return argb;
        }

        public static implicit operator int(Color c)
        {
            return c.argb;
        }

        public static Color Black => new Color(0, 0, 0);

        public static Color Blue => new Color(0, 0, 255);

        public static Color DarkRed => new Color(139, 0, 0);

        public static Color LightGray => new Color(211, 211, 211);

        public static Color Red => new Color(255, 0, 0);

        public static Color Transparent => new Color(0);

        public static Color White => new Color(255, 255, 255);

        public override string ToString()
        {
            return "#" + ((uint)argb).ToString("X8");
        }
    }
}
