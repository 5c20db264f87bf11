/*
 * An AppCompat button, usable from XML under its registered Java name, that takes its typeface
 * from a custom styled attribute. Each constructor skips setup in the layout editor preview.
 * Otherwise it runs Initialize, which reads the attribute, asks Cls_FontFactory for an OTF font of
 * that name and applies it in the normal style.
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
    [Register("oblero.droid.ui." + nameof(ButtonView))]
    public class ButtonView : AppCompatButton
    {
        public ButtonView(Context context) : base(context)
        {
            // Setup is skipped in the layout editor preview, so the preview shows the default
            // typeface.
            if (!this.IsInEditMode)
            {
                this.Initialize(null);
            }
        }

        public ButtonView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        public ButtonView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        void Initialize(IAttributeSet attrs)
        {
            // A button created from code without attributes keeps its default typeface.
            if (attrs != null)
            {
                TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ButtonView);

                string typefaceName = typedArray.GetString(Resource.Styleable.ButtonView_TypefaceAssetButtonView);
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
    }
}
