/*
 * An AppCompat checkbox, usable from XML under its registered Java name, set up so it neither
 * handles its own taps nor mirrors its parent's drawable state. It also takes a typeface named by
 * a custom styled attribute. Setup runs from every constructor except in the layout editor
 * preview.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using SiProVen.Shared.Application.Component;
using SiProven.Droid.FrameWork;
using Android.Support.V7.Widget;

namespace SiProven.Droid.UI
{
    [Register("oblero.droid.ui." + nameof(CheckedView))]
    public class CheckedView : AppCompatCheckBox
    {
        public CheckedView(Context context) : base(context)
        {
            if (!IsInEditMode)
            {
                Initialize(null);
            }
        }

        public CheckedView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!IsInEditMode)
            {
                Initialize(attrs);
            }
        }

        public CheckedView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!IsInEditMode)
            {
                Initialize(attrs);
            }
        }

        void Initialize(IAttributeSet attrs)
        {
            // With both flags off, the box does not react to touches itself, and its checked state
            // has to be set by the code that owns it.
            DuplicateParentStateEnabled = false;
            Clickable = false;

            // Only instances inflated with attributes get the custom typeface; the two flags above
            // apply either way.
            if (attrs != null)
            {
                TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.CheckedView);

                string typefaceName = typedArray.GetString(Resource.Styleable.CheckedView_TypefaceAssetCheckedView);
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
