// Stand-in for the Android host (Android.Graphics color filters, PorterDuff, BlendMode, ColorMatrix): written from this app's calls.
namespace Android.Graphics
{
    public partial class ColorFilter : Java.Lang.Object
    {
    }

    public partial class BlendMode : Java.Lang.Enum
    {
        BlendMode(string name) : base(name)
        {
        }

        public static BlendMode SrcAtop { get; } = new BlendMode("SRC_ATOP");
    }

    public partial class BlendModeColorFilter : ColorFilter
    {
        public BlendModeColorFilter(Color color, BlendMode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public BlendMode Mode { get; }
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public partial class Mode : Java.Lang.Enum
        {
            Mode(string name) : base(name)
            {
            }

            public static Mode Multiply { get; } = new Mode("MULTIPLY");

            public static Mode SrcIn { get; } = new Mode("SRC_IN");

            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
        }
    }

    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public partial class ColorMatrix : Java.Lang.Object
    {
        public float Saturation { get; private set; } = 1;

        /// <summary>
        /// Only the value is kept; unlike Android, no matrix entries are computed, so the filter
        /// changes nothing.
        /// </summary>
        public void SetSaturation(float sat)
        {
            Saturation = sat;
        }
    }

    public partial class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix)
        {
            Matrix = matrix;
        }

        public ColorMatrix Matrix { get; }
    }
}
