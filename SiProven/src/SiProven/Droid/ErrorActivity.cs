/*
 * Shows a crash screen that reports the received message and stack trace to the server, then lets
 * the user return to the app. The two values come from the launching intent, or from saved state
 * after recreation, and OnSaveInstanceState writes them back under the same keys. On the first
 * start, a posted task shows a loader and sends the report. Either outcome goes through End, which
 * enables the back button and shows a success or failure toast.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using SiProVen.Shared;
using SiProVen.Shared.Requests;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Application;

namespace SiProven.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorActivity : BaseActivity
    {
        private Button _btnBackToApp;

        public string Message { get; private set; }

        public string StackTrace { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A non-null bundle means the activity was recreated, so the values saved in
            // OnSaveInstanceState are used instead of the original intent extras.
            if (savedInstanceState != null)
            {
                StackTrace = savedInstanceState.GetString("SiProVen_StackTrace");
                Message = savedInstanceState.GetString("SiProVen_Message");
            }
            else
            {
                StackTrace = Intent.GetStringExtra("SiProVen_StackTrace");
                Message = Intent.GetStringExtra("SiProVen_Message");
            }

            SetContentView(Resource.Layout.activity_error);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The button and the report are set up on the first start only.
            if (_btnBackToApp != null) return;
            _btnBackToApp = FindViewById<Button>(Resource.Id.buttonBackToApp);
            _btnBackToApp.Click += delegate
            {
                Back();
            };

            // Posting defers the upload until after layout.
            new Handler().Post(async () =>
            {
                ShowLoader(Resource.String.please_wait, true);
                // Both callbacks go through End, which switches to the UI thread itself, so the
                // thread they run on does not matter.
                await ErrorHelper.Send(ErrorRequest.Code.CustomException, Message, StackTrace, NewTokenRequest(), 
                success =>
                {
                    End(true);
                },ex =>
                {
                    End(false);
                });
            });
        }

        /// <summary>
        /// Finishes this screen. A signed-out user gets the login screen as a new task with the
        /// activities above it cleared. For a signed-in user, the app's services are set up again
        /// through ConsolidateAppServices.
        /// </summary>
        public void Back()
        {
            Cls_Utils.Finish(this);
            if (!Cls_Login.IsLogged)
            {
                var intent = new Intent(this, typeof(LoginActivity)).SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                Cls_Utils.StartActivity(this, intent);
            }
            else
            {
                if (Cls_Login.IsLogged)
                {
                    RebooCompletedReceiver.ConsolidateAppServices(this);
                }
                else
                {
                    var intent = new Intent(this, typeof(MainActivity)).SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    Cls_Utils.StartActivity(this, intent);
                }
            }
        }

        public void End(bool success)
        {
            RunOnUiThread(() =>
            {
                HideLoader();
                EnableBackToAppButton();
                Cls_Utils.Toast(this, success ? Resource.String.error_success_message : Resource.String.error_error_message);
            });
        }

        public void EnableBackToAppButton()
        {
            // The field is still null if End runs before OnStart has looked the button up.
            if (_btnBackToApp == null) return;
            _btnBackToApp.Enabled = true;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("SiProVen_StackTrace", StackTrace);
            outState.PutString("SiProVen_Message", Message);
        }
    }
}
