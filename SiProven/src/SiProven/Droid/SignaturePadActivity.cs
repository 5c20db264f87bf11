using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid
{
    /// <summary>
    /// Signature capture. The drawing is saved as an image in the Signatures folder and its path
    /// goes back in the "ObleRo_Path" extra under request code 231, which the survey handles like
    /// any other ready path.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignaturePadActivity : BaseActivity
    {
        /// <summary>
        /// The survey recognises the signature by this code and reads the path from the
        /// "ObleRo_Path" extra; both must stay in step with it.
        /// </summary>
        public const int RequestCode = 231;

        private SignaturePadView Pad;

        public static void Open(BaseActivity from)
        {
            Cls_Utils.StartActivityForResult(from, new Intent(from, typeof(SignaturePadActivity)), RequestCode, true);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_signature_pad);
            BackToolbar(Resource.String.firma_title);

            Pad = FindViewById<SignaturePadView>(Resource.Id.signature_pad);
            FindViewById<Button>(Resource.Id.btnFirmaLimpiar).Click += (a, b) => Pad.Clear();
            FindViewById<Button>(Resource.Id.btnFirmaGuardar).Click += OnGuardarClick;
        }

        private void OnGuardarClick(object sender, EventArgs e)
        {
            // Empty means no stroke yet; a single tap already counts as one.
            if (Pad.IsEmpty)
            {
                Cls_Utils.Toast(this, Resource.String.firma_vacia, ToastLength.Long);
                return;
            }

            // The time goes to milliseconds, so two saves within the same second get different
            // file names.
            string path = FileAccessHelper.GetSignatureFilePath(string.Format("firma_{0:yyyyMMdd_HHmmssfff}.jpg", DateTime.Now));
            bool saved = false;
            try
            {
                using (Bitmap bitmap = Pad.ToBitmap())
                using (var stream = System.IO.File.Create(path))
                {
                    // Compress reports failure by returning false; an exception is caught below
                    // and treated the same way.
                    saved = bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                }
            }
            catch
            {
                saved = false;
            }

            if (!saved)
            {
                // A failed save leaves no partial file behind. There is no result, and the screen
                // stays open.
                FileHelper.Delete(path);
                Cls_Utils.Toast(this, Resource.String.firma_error, ToastLength.Long);
                return;
            }

            SetResult(Result.Ok, new Intent().PutExtra("ObleRo_Path", path));
            Cls_Utils.Finish(this);
        }
    }

    /// <summary>
    /// Drawing surface that records each touch stroke as a list of points and draws the strokes as
    /// black lines; ToBitmap renders them on white.
    /// </summary>
    [Register("siproven.droid.SignaturePadView")]
    public class SignaturePadView : View
    {
        private const float LineWidth = 6f;
        private const int Margin = 8;

        private readonly List<List<PointF>> Strokes = new List<List<PointF>>();
        private readonly Paint StrokePaint;

        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            StrokePaint = new Paint
            {
                Color = Color.Black,
                Flags = PaintFlags.AntiAlias,
                StrokeWidth = LineWidth,
                StrokeCap = Paint.Cap.Round
            };
        }

        public bool IsEmpty => Strokes.Count == 0;

        public void Clear()
        {
            Strokes.Clear();
            Invalidate();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    Strokes.Add(new List<PointF> { new PointF(e.GetX(), e.GetY()) });
                    break;
                case MotionEventActions.Move:
                case MotionEventActions.Up:
                    // A Move or Up that arrives with no stroke yet still gets one, so the last
                    // index is always valid.
                    if (Strokes.Count == 0)
                        Strokes.Add(new List<PointF>());
                    Strokes[Strokes.Count - 1].Add(new PointF(e.GetX(), e.GetY()));
                    break;
                default:
                    // Other actions, such as Cancel, are not recorded.
                    return base.OnTouchEvent(e);
            }
            Invalidate();
            // Consuming Down is what makes Android send the Move and Up events that follow.
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawStrokes(canvas);
        }

        private void DrawStrokes(Canvas canvas)
        {
            foreach (var stroke in Strokes)
            {
                // A single point (a tap) is drawn as a zero-length line, a dot with round caps.
                for (int i = 0; i < stroke.Count; i++)
                {
                    // The first point is drawn from itself to itself.
                    var from = stroke[i == 0 ? 0 : i - 1];
                    var to = stroke[i];
                    canvas.DrawLine(from.X, from.Y, to.X, to.Y, StrokePaint);
                }
            }
        }

        /// <summary>
        /// The view's size, grown if needed so every recorded point fits.
        /// </summary>
        public Bitmap ToBitmap()
        {
            int width = Width, height = Height;
            foreach (var stroke in Strokes)
            {
                foreach (var point in stroke)
                {
                    // Strokes dragged past the edge would otherwise be cut off. The 8-pixel margin
                    // leaves room for the round cap: a point at x=500 in a 480-wide view gives
                    // width 508.
                    width = Math.Max(width, (int)point.X + Margin);
                    height = Math.Max(height, (int)point.Y + Margin);
                }
            }

            Bitmap bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            // JPEG has no transparency. Painting white first keeps the empty parts of the image
            // white.
            canvas.DrawColor(Color.White);
            DrawStrokes(canvas);
            return bitmap;
        }
    }
}
