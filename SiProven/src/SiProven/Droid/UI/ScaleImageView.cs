using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SiProven.Droid.UI
{
    /// <summary>
    /// Image view zoomed by double tap: the first double tap zooms in around the tapped point, the
    /// next one goes back to the whole image. Cutting keeps the zoomed image over the view.
    /// </summary>
    [Android.Runtime.Register("siproven.droid.ui.ScaleImageView")]
    public class ScaleImageView : ImageView, View.IOnTouchListener
    {
        private const float MaxScale = 3f;

        private readonly Matrix matrix = new Matrix();
        private readonly float[] values = new float[9];
        private readonly GestureDetector detector;

        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ImageMatrix = matrix;
            SetScaleType(ScaleType.Matrix);
            detector = new GestureDetector(context, new ScaleImageViewGestureDetector(this));
            SetOnTouchListener(this);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return detector.OnTouchEvent(e);
        }

        private float Scale
        {
            get
            {
                matrix.GetValues(values);
                return values[Matrix.MscaleX];
            }
        }

        public void MaxZoomTo(int x, int y)
        {
            if (Scale > 1f)
                matrix.Reset();
            else
                matrix.PostScale(MaxScale, MaxScale, x, y);
            ImageMatrix = matrix;
        }

        /// <summary>
        /// Moves the image back so no empty space shows between its edges and the view's.
        /// </summary>
        public void Cutting()
        {
            matrix.GetValues(values);
            float scale = values[Matrix.MscaleX];
            float minX = Width - Width * scale;
            float minY = Height - Height * scale;
            float x = values[Matrix.MtransX];
            float y = values[Matrix.MtransY];
            float dx = x > 0 ? -x : (x < minX ? minX - x : 0);
            float dy = y > 0 ? -y : (y < minY ? minY - y : 0);
            matrix.PostTranslate(dx, dy);
            ImageMatrix = matrix;
        }
    }
}
