/*
 * An AppCompat edit text, usable from XML under its registered Java name, whose typeface comes
 * from a custom styled attribute. Outside the layout editor preview, the constructors with
 * attributes read the name, ask Cls_FontFactory for an OTF font and set it in the normal style.
 * The context-only constructor passes null and leaves the default typeface.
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
    [Register("oblero.droid.ui." + nameof(EditTextView))]
    public class EditTextView : AppCompatEditText
    {
        public EditTextView(Context context) : base(context)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(null);
            }
        }

        public EditTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        public EditTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize(attrs);
            }
        }

        void Initialize(IAttributeSet attrs)
        {
            if (attrs != null)
            {
                TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EditTextView);

                string typefaceName = typedArray.GetString(Resource.Styleable.EditTextView_TypefaceAssetEditText);
                // A missing attribute returns null, which is replaced by an empty name before the
                // factory is called.
                if (string.IsNullOrEmpty(typefaceName))
                {
                    typefaceName = "";
                }

                SetTypeface(Cls_FontFactory.Instance.GetFont(Context, typefaceName,
                        Font.Type.OTF),
                    TypefaceStyle.Normal);

                // Recycle hands the TypedArray back to the system once the value has been read.
                typedArray.Recycle();
            }
        }
    }
}
