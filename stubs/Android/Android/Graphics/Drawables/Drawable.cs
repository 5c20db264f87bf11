// Stand-in for the Android host (Android.Graphics.Drawables): written from this app's calls.
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A plain drawable: bounds, tint and colour filter are kept; Draw does nothing.
    /// StandInSource tells what it shows (e.g. "res:&lt;id&gt;", "color:#FF000000", "bitmap").
    /// </summary>
    public partial class Drawable : Java.Lang.Object
    {
        public Drawable()
        {
        }

        public string StandInSource { get; set; }

        public int StandInTint { get; set; }

        public ColorFilter ColorFilter { get; private set; }

        public Rect Bounds { get; } = new Rect();

        public virtual int IntrinsicHeight => -1;

        public virtual int IntrinsicWidth => -1;

        public virtual void Draw(Canvas canvas)
        {
        }

        public Drawable Mutate()
        {
            return this;
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds.Set(left, top, right, bottom);
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = new PorterDuffColorFilter(color, mode);
        }

        public void SetColorFilter(ColorFilter colorFilter)
        {
            ColorFilter = colorFilter;
        }

        public void ClearColorFilter()
        {
            ColorFilter = null;
        }

        public override string ToString()
        {
            return StandInSource ?? base.ToString();
        }
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
            StandInSource = "color:" + color;
        }

        public Color Color { get; set; }
    }

    public partial class BitmapDrawable : Drawable
    {
        /// <summary>
        /// The resources are ignored, so the intrinsic size is the bitmap's own; Android scales it
        /// by the display density.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
            StandInSource = "bitmap";
        }

        public Bitmap Bitmap { get; }

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
    }
}
