/*
 * A support-library SearchView, registered for use in XML, whose AdjustForToolbar restyles its
 * inner query field and close button. It applies the medium inverse text appearance, white text
 * and a white close icon. The constructors only call an empty Initialize outside the layout editor
 * preview.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid.UI
{
    [Register("oblero.droid.ui." + nameof(GKSearchView))]
    public class GKSearchView : Android.Support.V7.Widget.SearchView
    {
        public GKSearchView(Context context) : base(context)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize();
            }
        }

        public GKSearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize();
            }
        }

        public GKSearchView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!this.IsInEditMode)
            {
                this.Initialize();
            }
        }

        void Initialize()
        {
           
        }

        public void AdjustForToolbar()
        {
            // The query field and close button are internal children found by the support
            // library's ids. Each step is skipped if its view is not found.
            EditText autoComplete = FindViewById<EditText>(Resource.Id.search_src_text);
            if (autoComplete != null)
            {
                // Before API 23 (M) only the overload taking a Context is used; from M on, the
                // context-free overload is called.
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    autoComplete.SetTextAppearance(Context, Android.Resource.Style.TextAppearanceMediumInverse);
                }
                else
                {
                    autoComplete.SetTextAppearance(Android.Resource.Style.TextAppearanceMediumInverse);
                }

                // Set after the text appearance, so the white color replaces the appearance's text
                // color.
                Cls_Utils.SetTextColor(autoComplete, Android.Resource.Color.White);
            }

            ImageView closeButton = FindViewById<ImageView>(Resource.Id.search_close_btn);
            if (closeButton != null)
            {
                closeButton.SetImageResource(Resource.Drawable.ic_action_close_white);
            }
        }
    }
}
