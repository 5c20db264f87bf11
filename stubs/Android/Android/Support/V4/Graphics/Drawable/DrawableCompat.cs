// Stand-in for the Android host (Android.Support.V4.Graphics.Drawable.DrawableCompat): written from this app's calls.
namespace Android.Support.V4.Graphics.Drawable
{
    public partial class DrawableCompat : Java.Lang.Object
    {
        /// <summary>
        /// Returns the drawable itself; the library wraps it before API 23.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable)
        {
            return drawable;
        }

        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint)
        {
            if (drawable != null)
            {
                drawable.StandInTint = tint;
            }
        }
    }
}
