/*
 * Text span that measures and draws its text in a font loaded by name, as OTF, through the font
 * factory, tinted with a color resource.
 */
using System;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;
using Android.Content;
using Android.Support.V4.Content;

namespace SiProven.Droid.UI
{
    class TypeFaceSpan : MetricAffectingSpan
    {
        Typeface typeface;
        Context context;
        int color;

        public TypeFaceSpan(Context context, string typefaceName, int color)
        {
            // The font is looked up once per span, not on each measure or draw.
            typeface = FrameWork.Cls_FontFactory.Instance.GetFont(context, typefaceName, global::SiProVen.Shared.Application.Component.Font.Type.OTF);
            this.context = context;
            this.color = color; 
        }

        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(typeface);
            // color must be a color resource ID; it is resolved through the context on every
            // measure and draw call.
            p.Color = new Color(ContextCompat.GetColor(context, color));
            p.Flags |= PaintFlags.SubpixelText;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(typeface);
            tp.Color = new Color(ContextCompat.GetColor(context, color));
            tp.Flags |= PaintFlags.SubpixelText;
        }
    }
}
