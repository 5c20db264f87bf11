/*
 * Launcher screen that first makes sure camera, external-storage write and phone-state permissions
 * are granted. It then either shows the login form or continues straight on for a signed-in user.
 * Verify and OnRequestPermissionsResult both reach Create once all three permissions are granted.
 * Create reads two preference flags to choose between forcing a logout, running a first-time
 * access step, or continuing. Both ways to the main screen here, a resumed session and a
 * successful login, run through GoToMain, which shows the location disclosure screen first when
 * background location is not yet granted.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using SiProVen;
using SiProVen.Shared.Entities;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid
{
    [Activity(MainLauncher = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustPan | Android.Views.SoftInput.StateHidden)]
    public class LoginActivity : Base.Base
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Verify();
        }

        public void Verify()
        {
            string[] permissions = { Manifest.Permission.Camera, Manifest.Permission.WriteExternalStorage, Manifest.Permission.ReadPhoneState };

            // If any one of the three permissions is missing, all three are requested together
            // with code 128.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted ||
                Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted ||
                Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadPhoneState) != Android.Content.PM.Permission.Granted)
            {

                // If the user has refused before, the request waits for OK on an indefinite
                // rationale snackbar; otherwise a short message is shown and the request is made
                // at once.
                if (Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.Camera) ||
                    Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.WriteExternalStorage) ||
                    Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.ReadPhoneState))
                {
                    var snackbar = Android.Support.Design.Widget.Snackbar.Make(FindViewById(Android.Resource.Id.Content), Resource.String.rationale_permission, Android.Support.Design.Widget.Snackbar.LengthIndefinite)
                        .SetAction(Resource.String.ok, new Action<Android.Views.View>(a =>
                        {
                            Android.Support.V4.App.ActivityCompat.RequestPermissions(this, permissions, 128);
                        }));

                    snackbar.Show();
                }

                else
                {
                    Android.Support.Design.Widget.Snackbar.Make(FindViewById(Android.Resource.Id.Content), Resource.String.rationale_permission_message, Android.Support.Design.Widget.Snackbar.LengthShort).Show();
                    Android.Support.V4.App.ActivityCompat.RequestPermissions(this, permissions, 128);
                }
            }
            else
            {
                Create();
            }
        }

        /// <summary>
        /// Any denial leaves only an indefinite snackbar. Its OK opens the app's permission
        /// settings through PermissionUtils, passing a callback that finishes this screen.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 128)
            {
                if (PermissionUtils.CheckGrantedPermissions(grantResults))
                {
                    Create();
                }
                else
                {
                    var snackbar = Android.Support.Design.Widget.Snackbar.Make(FindViewById(Android.Resource.Id.Content), Resource.String.rationale_permission, Android.Support.Design.Widget.Snackbar.LengthIndefinite)
                        .SetAction(Resource.String.ok, new Action<Android.Views.View>(a =>
                        {
                            PermissionUtils.Instance.OpenPermissionSettings(this, () => Cls_Utils.Finish(this));
                        }));

                    snackbar.Show();
                }
            }
        }

        /// <summary>
        /// A signed-in session found without the logout flag is signed out once and the flag is
        /// set, so it goes through the login form; later starts with the flag set continue to main.
        /// When nobody is signed in, the flag is set and the form is shown. The _FirstTime flag
        /// runs GenerateAccessForPreviousUser once before leaving and is then removed.
        /// </summary>
        public async void Create()
        {
            if (Cls_Login.IsLogged)
            {
                if (!AppPreferences.Instance.Preferences.GetBoolean("SIPROVEN_LOGOUT_KEY", false))
                {
                    AppPreferences.Instance.Editor.PutBoolean("SIPROVEN_LOGOUT_KEY", true).Apply();
                    Cls_Login.LogOut(this);
                    Init();
                }
                else
                {
                    if (AppPreferences.Instance.Preferences.GetBoolean("_FirstTime", false))
                    {
                        await FrameWork.Helpers.AccesosHelper.GenerateAccessForPreviousUser();
                        AppPreferences.Instance.Editor.Remove("_FirstTime").Apply();
                    }
                    GoToMain(false);
                }
            }
            else
            {
                AppPreferences.Instance.Editor.PutBoolean("SIPROVEN_LOGOUT_KEY", true).Apply();
                Init();
            }
        }

        public void Init()
        {
            SetContentView(Resource.Layout.activity_login);

            var txtUsername = FindViewById<EditText>(Resource.Id.txtusename);
            var txtPassword = FindViewById<Android.Support.Design.Widget.TextInputEditText>(Resource.Id.txtpassword);
            FindViewById<TextView>(Resource.Id.versionApp).Text = Current.VersionName;

            var login = new Cls_Login(this);
            login.LoginSuccess += OnSuccess;
            login.LoginError += OnError;

            // Login needs an internet connection and GPS turned on; without GPS, the alert is
            // shown and no login is attempted.
            FindViewById(Resource.Id.loginButton).Click += async (a, b) =>
            {
                if (!InternetConnection.IsConnected(this))
                {
                    ShowNoInternetMessage();
                    return;
                }
                if (Current.GPS)
                {
                    HideGPSAlert();
                    await login.PerformLogin(txtUsername, txtPassword, NewTokenRequest());
                }
                else
                {
                    ShowGPSAlert(false);
                }
            };
        }

        private void OnError(string message)
        {
            Cls_Utils.Toast(this, message);
        }

        private void OnSuccess(string message, User user)
        {
            GoToMain(true);
            Cls_Utils.Toast(this, message);
        }
        /// <summary>
        /// Starts the main screen with _IsFromLogin saying whether a login just happened, then
        /// finishes the caller. DisclosureActivity also uses this method.
        /// </summary>
        public static void OpenMain(Android.Support.V7.App.AppCompatActivity context, bool isFromLogin)
        {
            var intent = new Intent(context, typeof(MainActivity)).PutExtra("_IsFromLogin", isFromLogin);
            Cls_Utils.StartActivity(context, intent);
            Cls_Utils.Finish(context);
        }

        /// <summary>
        /// Without background location, the disclosure screen opens instead and reaches the main
        /// screen itself once the permissions are granted.
        /// </summary>
        public void GoToMain(bool isFromLogin)
        {
            if (!PermissionUtils.CheckBackgroundPermission(this))
            {
                DisclosureActivity.Open(this);
            }
            else
            {
                OpenMain(this, isFromLogin);
            }
        }
    }
}
