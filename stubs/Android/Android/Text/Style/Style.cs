// Stand-in for the Android host (Android.Text.Style): written from this app's calls.
using System;
using Android.Runtime;

namespace Android.Text.Style
{
    public abstract partial class CharacterStyle : Java.Lang.Object
    {
        protected CharacterStyle()
        {
        }

        protected CharacterStyle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract partial class MetricAffectingSpan : CharacterStyle
    {
        protected MetricAffectingSpan()
        {
        }

        protected MetricAffectingSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void UpdateMeasureState(TextPaint textPaint);
    }

    public partial class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
            StandInColor = color;
        }

        protected ForegroundColorSpan(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Graphics.Color StandInColor { get; private set; }

        /// <summary>
        /// Empty in this stub, unlike Android's span, which sets the paint's color to the span
        /// color.
        /// </summary>
        public override void UpdateDrawState(TextPaint tp)
        {
        }
    }
}
