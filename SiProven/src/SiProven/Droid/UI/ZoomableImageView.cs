/*
 * Image view with pinch zoom and panning, driven by its image matrix. OnMeasure fits the bitmap
 * inside the view, centres it and resets the zoom. ScaleListener multiplies saveScale within
 * minScale and maxScale and scales the matrix. OnTouch feeds each event to the scale detector
 * first, then pans, clamping the translation with the right and bottom limits that both classes
 * update. The two classes share the view's public fields, and a touch that moves less than CLICK
 * pixels is delivered as a click.
 */
using System;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Runtime;
using Android.Content;
using Android.Graphics.Drawables;

namespace SiProven.Droid.UI
{
    [Android.Runtime.Register("siproven.droid.ui.ZoomableImageView")]
    public class ZoomableImageView : ImageView, View.IOnTouchListener
    {
        /// <summary>
        /// m receives the matrix values; Matrix.MtransX and Matrix.MtransY index the X and Y translation.
        /// </summary>
        public Matrix matrix = new Matrix();
        public float[] m;

        /// <summary>
        /// DRAG is set after one finger goes down, and ZOOM once a second finger lands or the scale
        /// detector starts. CLICK is not a mode but the pixel threshold for a tap.
        /// </summary>
        public static int NONE = 0;
        public static int DRAG = 1;
        public static int ZOOM = 2;
        public static int CLICK = 3;
        public int mode = NONE;

        private PointF last = new PointF();
        private PointF start = new PointF();

        public float minScale = 1f;
        public float maxScale = 4f;
        /// <summary>
        /// Zoom relative to the fitted size; 1 means the image fills its fitted box.
        /// </summary>
        public float saveScale = 1f;
        /// <summary>
        /// The redundant spaces are half the empty margin left on each side after fitting. right
        /// and bottom are how far the scaled image exceeds the view, so translation stays within
        /// [-right, 0] and [-bottom, 0].
        /// </summary>
        public float redundantXSpace;
        public float redundantYSpace;
        public float width;
        public float height;
        public float right;
        public float bottom;
        /// <summary>
        /// Fitted image size at saveScale 1.
        /// </summary>
        public float origWidth;
        public float origHeight;
        /// <summary>
        /// Set only by SetImageBitmap. Until a bitmap is set they are 0, and OnMeasure's divisions
        /// then give infinity.
        /// </summary>
        public float bmWidth;
        public float bmHeight;

        private ScaleGestureDetector mScaleDetector;
        private Context context;

        public ZoomableImageView(Context context, IAttributeSet attr) : base(context, attr)
        {
            Clickable = true;
            this.context = context;

            mScaleDetector = new ScaleGestureDetector(context, new ScaleListener(this));
            // OnMeasure's SetScale replaces this initial matrix on the first measure.
            matrix.SetTranslate(1f, 1f);
            m = new float[9];
            ImageMatrix = matrix;
            // The Matrix scale type makes the view draw the bitmap through ImageMatrix instead of
            // fitting it itself.
            SetScaleType(ScaleType.Matrix);
            
            this.SetOnTouchListener(this);
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            base.SetImageBitmap(bm);
            bmWidth = bm.Width;
            bmHeight = bm.Height;
        }

        public void setMaxZoom(float maxZoom)
        {
            maxScale = maxZoom;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // The detector sees every event first, so during a pinch ScaleListener has already
            // rescaled the matrix before the translation is read below.
            mScaleDetector.OnTouchEvent(e);
            matrix.GetValues(m);
            float x = m[Matrix.MtransX];
            float y = m[Matrix.MtransY];

            PointF point = new PointF(e.GetX(), e.GetY());

            // The masked action drops the pointer index that a second finger's events carry.
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    last.Set(e.GetX(), e.GetY());
                    start.Set(last);
                    mode = DRAG;
                    break;
                // GetX without an index returns the first pointer's position, so the reference
                // point stays on the primary finger.
                case MotionEventActions.PointerDown:
                    last.Set(e.GetX(), e.GetY());
                    start.Set(last);
                    mode = ZOOM;
                    break;
                case MotionEventActions.Move:
                    // && binds tighter than ||. The view pans in ZOOM mode, or in DRAG mode only
                    // when zoomed beyond minScale, so at minimum zoom a single finger does
                    // nothing.
                    if (mode == ZOOM || mode == DRAG && saveScale > minScale)
                    {
                        float deltaX = point.X - last.X;
                        float deltaY = point.Y - last.Y;
                        float scaleWidth = (float)Math.Round((double)(origWidth * saveScale));
                        float scaleHeight = (float)Math.Round((double)(origHeight * saveScale));
                        // When the image is narrower than the view, horizontal pan is blocked and
                        // y is kept within [-bottom, 0]. For example, y = -10 with deltaY = 30
                        // gives 20 > 0, so deltaY becomes 10 and y lands at 0.
                        if (scaleWidth < width)
                        {
                            deltaX = 0.0f;
                            if (y + deltaY > 0f)
                                deltaY = -y;
                            else if (y + deltaY < -bottom)
                                deltaY = -(y + bottom);
                        }
                        else if (scaleHeight < height)
                        {
                            deltaY = 0.0f;
                            if (x + deltaX > 0f)
                                deltaX = -x;
                            else if (x + deltaX < -right)
                                deltaX = -(x + right);
                        }
                        else
                        {
                            // When the image is larger than the view on both axes, both axes are
                            // clamped, so the image edges never move inside the view edges.
                            if (x + deltaX > 0f)
                                deltaX = -x;
                            else if (x + deltaX < -right)
                                deltaX = -(x + right);
                            if (y + deltaY > 0f)
                                deltaY = -y;
                            else if (y + deltaY < -bottom)
                                deltaY = -(y + bottom);
                        }

                        matrix.PostTranslate(deltaX, deltaY);
                        // last advances only when a pan is applied.
                        last.Set(point.X, point.Y);
                        break;
                    }
                    break;
                case MotionEventActions.Up:
                    mode = NONE;
                    // Measured from the gesture start, not from the last move. For example, a
                    // start at (100,100) and an Up at (102,101) give diffs of 2 and 1, both under
                    // 3, so PerformClick runs.
                    int xDiff = (int) Math.Abs(point.X - start.X);
                    int yDiff = (int) Math.Abs(point.Y - start.Y);
                    if (xDiff < CLICK && yDiff < CLICK)
                        this.PerformClick();
                    break;
                case MotionEventActions.PointerUp:
                    // After one of two fingers lifts, the remaining finger's moves are ignored
                    // until the next Down.
                    mode = NONE;
                    break;
            }

            // Reassigning ImageMatrix applies the edited matrix. Returning true consumes every
            // event, so clicks come only from PerformClick above.
            ImageMatrix = matrix;
            this.Invalidate();
            return true;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            width = MeasureSpec.GetSize(widthMeasureSpec);
            height = MeasureSpec.GetSize(heightMeasureSpec);

            // The smaller ratio fits the whole bitmap inside the view. For example, a 1000x500
            // bitmap in a 500x500 view gives a scale of 0.5, an image of 500x250, and
            // redundantYSpace of (500-250)/2 = 125.
            float scaleX = width / bmWidth;
            float scaleY = height / bmHeight;

            float scale = Math.Min(scaleX, scaleY);
            matrix.SetScale(scale, scale);
            ImageMatrix = matrix;

            // Every measure resets the zoom to 1 and discards any pan.
            saveScale = 1f;
            redundantYSpace = height - scale * bmHeight;
            redundantXSpace = width - scale * bmWidth;

            redundantYSpace /= 2f;
            redundantXSpace /= 2f;

            matrix.PostTranslate(redundantXSpace, redundantYSpace);
            origWidth = width - 2 * redundantXSpace;
            origHeight = height - 2 * redundantYSpace;

            // At saveScale 1 these reduce to origWidth - width and origHeight - height, which are
            // zero or negative, so there is no room to pan.
            right = width * saveScale - width - (2 * redundantXSpace * saveScale);
            bottom = height * saveScale - height - (2 * redundantYSpace * saveScale);

            ImageMatrix = matrix;
        }
    }

    /// <summary>
    /// Applies pinch scaling to the ZoomableImageView it was built with, writing that view's
    /// saveScale, right, bottom and matrix directly.
    /// </summary>
    public class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
    {
        private ZoomableImageView image;

        public ScaleListener(ZoomableImageView image)
        {
            this.image = image;
        }

        public override bool OnScaleBegin(ScaleGestureDetector detector)
        {
            // Setting ZOOM lets OnTouch pan during the pinch even at minimum zoom.
            image.mode = ZoomableImageView.ZOOM;
            return true;
        }

        public override bool OnScale(ScaleGestureDetector detector)
        {
            float scaleFactor = detector.ScaleFactor;
            float oldScale = image.saveScale;
            // When the product leaves the range, the factor is reduced so the matrix ends exactly
            // at the limit. For example, saveScale 3.5 with factor 1.5 gives 5.25 > 4, so
            // saveScale becomes 4 and the factor becomes 4/3.5 ≈ 1.143.
            image.saveScale *= scaleFactor;

            if (image.saveScale > image.maxScale)
            {
                image.saveScale = image.maxScale;
                scaleFactor = image.maxScale / oldScale;
            }
            else if (image.saveScale < image.minScale)
            {
                image.saveScale = image.minScale;
                scaleFactor = image.minScale / oldScale;
            }

            // Limits are recomputed for the new zoom with the same formula OnMeasure uses.
            image.right = image.width * image.saveScale - image.width - 2 * image.redundantXSpace * image.saveScale;
            image.bottom = image.height * image.saveScale - image.height - 2 * image.redundantYSpace * image.saveScale;

            // If the image exceeds the view on both axes, it scales about the fingers' focus
            // point; otherwise it scales about the view centre.
            if (image.origWidth * image.saveScale > image.width && image.origHeight * image.saveScale > image.height)
            {
                image.matrix.PostScale(scaleFactor, scaleFactor, detector.FocusX, detector.FocusY);
                image.matrix.GetValues(image.m);
                float x = image.m[Matrix.MtransX];
                float y = image.m[Matrix.MtransY];

                // Only zooming out can expose an edge, so translation is pulled back into [-right,
                // 0] and [-bottom, 0] only then.
                if (scaleFactor < 1.0)
                {
                    if (x < -image.right)
                        image.matrix.PostTranslate(-(x + image.right), 0);
                    else if (x > 0)
                        image.matrix.PostTranslate(-x, 0);
                    if (y < -image.bottom)
                        image.matrix.PostTranslate(0, -(y + image.bottom));
                    else if (y > 0)
                        image.matrix.PostTranslate(0, -y);
                }
            }
            else
            {
                image.matrix.PostScale(scaleFactor, scaleFactor, image.width / 2, image.height / 2);
                if (scaleFactor < 1.0)
                {
                    image.matrix.GetValues(image.m);
                    float x = image.m[Matrix.MtransX];
                    float y = image.m[Matrix.MtransY];
                    if (scaleFactor < 1.0)
                    {
                        // If the image is narrower than the view horizontally, only y is clamped;
                        // otherwise only x is, and the other axis is left to the centre scaling.
                        if (Math.Round((double)(image.origWidth * image.saveScale)) < (double)image.width)
                        {
                            if (y < -image.bottom)
                                image.matrix.PostTranslate(0, -(y + image.bottom));
                            else if (y > 0)
                                image.matrix.PostTranslate(0, -y);
                        }
                        else if (x < -image.right)
                            image.matrix.PostTranslate(-(x + image.right), 0);
                        else if (x > 0)
                            image.matrix.PostTranslate(-x, 0);
                    }
                }
            }
            // Returning true tells the detector the factor was consumed, so the next ScaleFactor
            // is relative to this event.
            return true;
        }
    }
}
