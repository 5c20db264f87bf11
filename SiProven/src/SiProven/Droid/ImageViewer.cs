/*
 * Shows one image full-screen in a portrait-only activity, loading it with Glide from a path given
 * to Open or restored from saved state. Open and OnSaveInstanceState store the path and signature
 * flag under the same keys, so OnCreate reads either source the same way. An inactive user is
 * handled before any layout is set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using SiProven.Droid.FrameWork;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Android.Widget;

namespace SiProven.Droid
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ImageViewer : Base.BaseActivity
    {
        protected string Path { get; set; }
        protected bool IsSignature { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(new Action(() =>
                {
                    NavigateToRoot();
                }));
                // Stops here so no layout or image load runs for an inactive user.
                return;
            }

            // Saved state takes priority over the intent so a recreated activity shows the same
            // image; a missing saved path becomes empty and reaches the no-record branch.
            Path = savedInstanceState != null ? savedInstanceState.GetString("ObleRo_Path", string.Empty) : Intent.GetStringExtra("ObleRo_Path");
            IsSignature = savedInstanceState != null ? savedInstanceState.GetBoolean("ObleRo_IsSignature", false) : Intent.GetBooleanExtra("ObleRo_IsSignature", false);

            SetContentView(Resource.Layout.widget_viewer);
            BackToolbar(string.Empty);

            ImageView ImgviewerLv = FindViewById<ImageView>(Resource.Id.widget_viewer_imgscr);

            if (IsSignature)
                ImgviewerLv.SetBackgroundColor(Color.White);

            if (!string.IsNullOrEmpty(Path))
                Glide.With(this).Load(Cls_Utils.SanitizeFileUrl(Path)).Apply(RequestOptions.FitCenterTransform()).Into(ImgviewerLv);
            else
            {
                Cls_Utils.Toast(this, Resource.String.MsgNoRecordFound, ToastLength.Long);
                // Leaves the viewer after the toast, since there is nothing to display.
                OnBackPressed();
            }
        }

        public static void Open(Activity context, string path, bool IsSignature)
        {
            Intent pIntent = new Intent(context, typeof(ImageViewer)).PutExtra("ObleRo_Path", path).PutExtra("ObleRo_IsSignature", IsSignature);
            Cls_Utils.StartActivity(context, pIntent, true);
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These keys must match those read in OnCreate, or the image is lost when the activity
            // is recreated.
            outState.PutString("ObleRo_Path", Path);
            outState.PutBoolean("ObleRo_IsSignature", IsSignature);
        }
    }
}
