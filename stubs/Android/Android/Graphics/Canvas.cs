// Stand-in for the Android host (Android.Graphics.Canvas, Paint, PointF, Rect, RectF): written from this app's calls.
namespace Android.Graphics
{
    /// <summary>
    /// Draws only on a bitmap that has pixels (Bitmap.CreateBitmap(width, height, config)): a fill colour and lines
    /// of the paint's width with round ends. Anything else draws nothing.
    /// </summary>
    public partial class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }

        public void DrawColor(Color color)
        {
            if (Bitmap?.StandInPixels != null)
            {
                // Pixels are overwritten, so a translucent colour does not blend as it does on
                // Android.
                System.Array.Fill(Bitmap.StandInPixels, (int)color);
            }
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
            if (Bitmap?.StandInPixels == null)
            {
                return;
            }
            // StrokeCap and the anti-alias flag are ignored: ends are always round and edges hard,
            // unlike Android.
            float r = System.Math.Max(0.5f, paint.StrokeWidth / 2);
            float dx = stopX - startX;
            float dy = stopY - startY;
            int steps = (int)System.Math.Ceiling(System.Math.Max(System.Math.Abs(dx), System.Math.Abs(dy)));
            for (int i = 0; i <= steps; i++)
            {
                float t = steps == 0 ? 0 : (float)i / steps;
                Dot(startX + dx * t, startY + dy * t, r, paint.Color);
            }
        }

        void Dot(float cx, float cy, float r, int color)
        {
            int w = Bitmap.PixelWidth;
            int h = Bitmap.PixelHeight;
            for (int y = (int)System.Math.Max(0, cy - r); y <= (int)System.Math.Min(h - 1, cy + r); y++)
            {
                for (int x = (int)System.Math.Max(0, cx - r); x <= (int)System.Math.Min(w - 1, cx + r); x++)
                {
                    if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r)
                    {
                        Bitmap.StandInPixels[y * w + x] = color;
                    }
                }
            }
        }
    }

    [System.Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
        LinearText = 64,
        SubpixelText = 128
    }

    public partial class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        protected Paint(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Color Color { get; set; } = Color.Black;

        public PaintFlags Flags { get; set; }

        public float StrokeWidth { get; set; }

        public Cap StrokeCap { get; set; } = Cap.Butt;

        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public sealed partial class Cap : Java.Lang.Enum
        {
            Cap(string name) : base(name)
            {
            }

            public static Cap Butt { get; } = new Cap("BUTT");

            public static Cap Round { get; } = new Cap("ROUND");

            public static Cap Square { get; } = new Cap("SQUARE");
        }
    }

    public partial class PointF : Java.Lang.Object
    {
        public PointF()
        {
        }

        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public void Set(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void Set(PointF p)
        {
            X = p.X;
            Y = p.Y;
        }
    }

    public partial class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public partial class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }
    }
}
