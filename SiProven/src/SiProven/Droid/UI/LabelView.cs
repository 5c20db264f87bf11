/*
 * An AppCompat text view, usable from XML under its registered Java name, that sets its typeface
 * through Cls_FontFactory as an OTF font named by a custom styled attribute. It uses the same
 * constructor pattern as the other typeface views and skips setup in the layout editor preview.
 * Unlike them, it wraps the setup in a try block.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using SiProVen.Shared.Application.Component;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid.UI
{
    [Register("oblero.droid.ui." + nameof(LabelView))]
    public class LabelView : AppCompatTextView
    {
        public LabelView(Context context) : base(context)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(null);
            }
        }

        public LabelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        public LabelView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        void Initialize(IAttributeSet attrs)
        {
            // Any exception while reading the attribute or applying the font is caught and
            // ignored. The view then keeps whatever typeface it already had.
            try
            {
                if (attrs != null)
                {
                    TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LabelView);

                    string typefaceName = typedArray.GetString(Resource.Styleable.LabelView_TypefaceAssetLabel);
                    // Null and empty names both reach the factory as an empty string.
                    if (string.IsNullOrEmpty(typefaceName))
                    {
                        typefaceName = "";
                    }

                    SetTypeface(Cls_FontFactory.Instance.GetFont(Context, typefaceName,
                            Font.Type.OTF),
                        TypefaceStyle.Normal);

                    typedArray.Recycle();
                }
            }
            catch
            {
            }
        }
    }
}
