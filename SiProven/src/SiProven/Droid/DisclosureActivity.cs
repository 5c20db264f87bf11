/*
 * Shows a single intro slide that discloses location use. Once the user accepts it, the screen
 * walks them through granting foreground and then background location before moving on to the main
 * screen. OnDonePressed starts CheckPermissionLocation, which requests whichever permission is
 * still missing, sometimes after a rationale snackbar. OnRequestPermissionsResult feeds each
 * answer back into that same check, so the flow repeats until both are granted. On API 30 and
 * later the background grant is confirmed again; if it is absent, a dialog sends the user to the
 * app's settings page, and OnResume notices the grant on return.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Com.Github.Zalrolia.Appintro;
using Java.Lang;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateHidden, LaunchMode = LaunchMode.SingleInstance)]
    public class DisclosureActivity : AppIntro
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            BaseProgressButtonEnabled = true;

            // The only slide: a title, a message with the app name inserted, the disclosure image,
            // the primary colour as background, and white for the title and description text.
            AddSlide(
                AppIntroFragment.NewInstance(
                    new Java.Lang.String(GetString(Resource.String.prominent_dialog_title)), 
                    string.Empty, 
                    new Java.Lang.String(Cls_Utils.ToAppString(Resource.String.prominent_dialog_message, GetString(Resource.String.app_name))), 
                    string.Empty, 
                    Resource.Drawable.ic_disclosure,
                    GetRealColor(Resource.Color.new_primary),
                    GetRealColor(Android.Resource.Color.White),
                    GetRealColor(Android.Resource.Color.White)));

            SetDoneText(GetString(Resource.String.accept));
            SetColorDoneText(GetRealColor(Android.Resource.Color.White));
        }

        /// <summary>
        /// Turns a colour resource id into the resolved colour value that the slide and done-text
        /// setters take.
        /// </summary>
        public int GetRealColor(int resColor)
        {
            return ContextCompat.GetColor(this, resColor);
        }

        /// <summary>
        /// Pressing accept starts the permission walk instead of closing the intro; the screen
        /// stays open until Create finishes it.
        /// </summary>
        public override void OnDonePressed(Android.Support.V4.App.Fragment currentFragment)
        {
            base.OnDonePressed(currentFragment);
            CheckPermissionLocation();
        }

        /// <summary>
        /// Picks the next step from the current grants. If foreground location is missing, it asks
        /// for it with request 130. If foreground is granted but background is missing, it asks for
        /// background with request 129. If both are granted, it hands over to PermissionOK. When
        /// the platform says a rationale should be shown, an indefinite snackbar explains why, and
        /// the request is made only when OK is tapped.
        /// </summary>
        private void CheckPermissionLocation()
        {
            if (PermissionUtils.CheckLocationPermission(this))
            {
                if (PermissionUtils.CheckBackgroundPermission(this))
                {
                    PermissionOK();
                }
                else
                {
                    if(ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.AccessBackgroundLocation))
                    {
                        var snackbar = Snackbar.Make(FindViewById(Android.Resource.Id.Content), Resource.String.rationale_background_access, Snackbar.LengthIndefinite)
                            .SetAction(Resource.String.ok, new Action<Android.Views.View>(a => {
                                RequestAlways();
                            }));

                        snackbar.Show();
                    }
                    else
                    {
                        RequestAlways();
                    }
                }
            }
            else
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.AccessFineLocation))
                {
                    var snackbar = Snackbar.Make(FindViewById(Android.Resource.Id.Content), Resource.String.permissions_rational, Snackbar.LengthIndefinite)
                        .SetAction(Resource.String.ok, new Action<Android.Views.View>(a => {
                            RequestInUse();
                        }));

                    snackbar.Show();
                }

                else
                {
                    RequestInUse();
                }
            }
        }

        /// <summary>
        /// Also runs when the user comes back from the app settings page. If background access was
        /// granted there, the screen moves on without any result callback; once a result callback
        /// has moved on (the screen is finishing), it does not again.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!IsFinishing && PermissionUtils.CheckBackgroundPermission(this))
            {
                Create();
            }

        }

        public void RequestInUse()
        {
            ActivityCompat.RequestPermissions(this, PermissionUtils.Location, 130);
        }

        public void RequestAlways()
        {
            ActivityCompat.RequestPermissions(this, PermissionUtils.BackgroundLocation, 129);
        }

        /// <summary>
        /// Below API 30 the earlier check is enough. From API 30 on, background access is checked
        /// again directly against the platform; if it is missing, the settings dialog is shown
        /// instead of leaving.
        /// </summary>
        private void PermissionOK()
        {
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.R)
            {
                CheckBackgroundLocationPermissionAPI30(); return;
            }

            Create();
        }

        /// <summary>
        /// OpenMain starts the main screen and finishes this activity; the OK result is recorded
        /// before the final finish.
        /// </summary>
        private void Create()
        {
            LoginActivity.OpenMain(this, false);
            SetResult(Result.Ok);
            Cls_Utils.Finish(this);
        }


        private void CheckBackgroundLocationPermissionAPI30()
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessBackgroundLocation) == Permission.Granted)
            {
                Create();
            }
            else
            {
                ShowBackgroundDialogPermission();
            }
        }

        /// <summary>
        /// The positive button opens this app's system details page in a new task, with no history
        /// and excluded from recents, so background location can be granted there. The negative
        /// button shows the same dialog again instead of proceeding.
        /// </summary>
        private void ShowBackgroundDialogPermission()
        {
            Cls_Utils.Confirm(this, Resource.String.txt_background_permission, Resource.String.rationale_background_access, Resource.String.go_to_config,
                        (sender, e) =>
                        {
                            var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + PackageName))
                                                            .AddFlags(ActivityFlags.NewTask).AddFlags(ActivityFlags.NoHistory).AddFlags(ActivityFlags.ExcludeFromRecents);
                            Cls_Utils.StartActivity(this, intent);
                        }, Resource.String.no_thanks, (a, b) =>
                        {
                            ShowBackgroundDialogPermission();
                        }, Resource.Drawable.ic_permission, Resource.Color.new_primary);
        }

        /// <summary>
        /// For request 129 (background), a full grant continues to PermissionOK, and anything else
        /// rechecks and asks again. Request 130 (foreground) always rechecks whatever the answer,
        /// so a grant moves on to background access and a denial is asked again. Other codes are
        /// ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            switch (requestCode)
            {
                case 129:
                    {
                        if (PermissionUtils.CheckGrantedPermissions(grantResults))
                        {
                            PermissionOK();
                        }
                        else
                        {
                            CheckPermissionLocation();
                        }
                        break;
                    }

                case 130:
                    {
                        CheckPermissionLocation();
                        break;
                    }
            }
        }

        /// <summary>
        /// Starts the disclosure screen for result with request code 2402, then finishes the
        /// calling screen.
        /// </summary>
        public static void Open(Android.Support.V7.App.AppCompatActivity from)
        {
            Cls_Utils.StartActivityForResult<DisclosureActivity>(from, 2402);
            Cls_Utils.Finish(from);
        }
    }
}
