// Stand-in for the Android host (Android.Graphics.Matrix): written from this app's calls.
using System;

namespace Android.Graphics
{
    /// <summary>
    /// A 3x3 affine matrix kept row by row in the order GetValues reports (MscaleX, MskewX, MtransX, MskewY, MscaleY, MtransY, persp).
    /// </summary>
    public partial class Matrix : Java.Lang.Object
    {
        public const int MscaleX = 0;
        public const int MskewX = 1;
        public const int MtransX = 2;
        public const int MskewY = 3;
        public const int MscaleY = 4;
        public const int MtransY = 5;

        readonly float[] v = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        public void Reset()
        {
            Set(v, new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 });
        }

        public void GetValues(float[] values)
        {
            Array.Copy(v, values, 9);
        }

        public void SetValues(float[] values)
        {
            Array.Copy(values, v, 9);
        }

        public void SetScale(float sx, float sy)
        {
            Set(v, new float[] { sx, 0, 0, 0, sy, 0, 0, 0, 1 });
        }

        public void SetTranslate(float dx, float dy)
        {
            Set(v, new float[] { 1, 0, dx, 0, 1, dy, 0, 0, 1 });
        }

        public bool PostScale(float sx, float sy, float px, float py)
        {
            Set(v, Multiply(new float[] { sx, 0, px - sx * px, 0, sy, py - sy * py, 0, 0, 1 }, v));
            return true;
        }

        public bool PostScale(float sx, float sy)
        {
            Set(v, Multiply(new float[] { sx, 0, 0, 0, sy, 0, 0, 0, 1 }, v));
            return true;
        }

        public bool PostTranslate(float dx, float dy)
        {
            Set(v, Multiply(new float[] { 1, 0, dx, 0, 1, dy, 0, 0, 1 }, v));
            return true;
        }

        public bool PreRotate(float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r);
            float s = (float)Math.Sin(r);
            Set(v, Multiply(v, new float[] { c, -s, 0, s, c, 0, 0, 0, 1 }));
            return true;
        }

        static void Set(float[] target, float[] source)
        {
            Array.Copy(source, target, 9);
        }

        static float[] Multiply(float[] a, float[] b)
        {
            var r = new float[9];
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    r[row * 3 + col] = a[row * 3] * b[col] + a[row * 3 + 1] * b[3 + col] + a[row * 3 + 2] * b[6 + col];
                }
            }
            return r;
        }
    }
}
