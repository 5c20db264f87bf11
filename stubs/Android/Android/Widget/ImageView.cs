// Stand-in for the Android host (Android.Widget.ImageView, ImageButton): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class ImageView : View
    {
        private Android.Graphics.Drawables.Drawable drawable;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>What the view shows: a file path or URI, "res:&lt;id&gt;", "bitmap", "drawable", or null.</summary>
        public string StandInSource { get; set; }

        /// <summary>The colour filter last set (a ColorFilter, or the colour of SetColorFilter(Color, Mode)), or null.</summary>
        public object StandInColorFilter { get; private set; }

        public Android.Graphics.Drawables.Drawable Drawable => drawable;

        public Android.Graphics.Matrix ImageMatrix { get; set; }

        public ScaleType StandInScaleType { get; private set; }

        public bool AdjustViewBounds { get; set; }

        /// <summary>
        /// After SetImageBitmap, SetImageResource or SetImageURI, Drawable is null in this stub.
        /// Android wraps the image in a drawable instead.
        /// </summary>
        public virtual void SetImageBitmap(Android.Graphics.Bitmap bm)
        {
            drawable = null;
            StandInSource = bm == null ? null : "bitmap";
        }

        public virtual void SetImageResource(int resId)
        {
            drawable = null;
            StandInSource = resId == 0 ? null : "res:" + resId;
        }

        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            this.drawable = drawable;
            StandInSource = drawable == null ? null : "drawable";
        }

        public virtual void SetImageURI(Android.Net.Uri uri)
        {
            drawable = null;
            StandInSource = uri?.ToString();
        }

        public void SetScaleType(ScaleType scaleType)
        {
            StandInScaleType = scaleType;
        }

        public void SetColorFilter(Android.Graphics.ColorFilter cf)
        {
            StandInColorFilter = cf;
        }

        /// <summary>
        /// The mode is ignored here, unlike Android, which builds a PorterDuff filter with it.
        /// </summary>
        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode)
        {
            StandInColorFilter = color;
        }

        public void SetColorFilter(Android.Graphics.Color color)
        {
            StandInColorFilter = color;
        }

        public void ClearColorFilter()
        {
            StandInColorFilter = null;
        }

        public sealed partial class ScaleType : Java.Lang.Enum
        {
            private ScaleType(string name) : base(name)
            {
            }

            public static ScaleType Center { get; } = new ScaleType("CENTER");

            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");

            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");

            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");

            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");

            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
        }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
