using System;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Interface;
using SiProven.Droid.Position;
using SiProven.Droid.Receiver;
using Alert = SiProVen.Shared.Application.Component.Alert;
using ComponentView = SiProVen.Shared.Application.Component.View;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace SiProven.Droid.Base
{
    /// <summary>
    /// Base of the app's screens: toolbar, list (recycler, refresher, progress, empty state),
    /// session (inactive user, log out), the sync tick while resumed, location tracking through
    /// PositionService and the camera/picker intents.
    /// </summary>
    public class BaseActivity : Base, ISyncronizable
    {
        /// <summary>
        /// Request code of the child screens (tools, check-in, new task) whose Result.Ok makes the
        /// list reload.
        /// </summary>
        public const int FromCheckOutRequestCode = 1001;

        private const string TickSyncAction = "SIPROVEN_TickSync";

        private SyncTickReceiver TickReceiver;
        private PositionServiceConnection Connection;
        private AlertDialog InactiveUserDialog;
        private EventHandler EmptyAction;

        public bool IsLoading { get; set; }

        public RecyclerView Recycler { get; private set; }

        public SwipeRefreshLayout Refresher { get; private set; }

        public Toolbar ToolBar { get { return FindViewById<Toolbar>(Resource.Id.toolbar); } }

        public PositionService PositionService { get; set; }

        public bool Bound { get; set; }

        /// <summary>
        /// File prepared for the picture being taken or picked.
        /// </summary>
        public Java.IO.File FileUri { get; set; }

        public event EventHandler<string> OnPictureCaptured;

        public event EventHandler<string> OnPictureCapturedError;

        #region Ciclo de vida

        /// <summary>
        /// The sync tick is received only while the screen is in front, so OnSync always runs on
        /// a visible screen. Location updates requested before (an open day) resume in a new process.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (PositionUtils.RequestingLocationUpdates)
                StartLocationUpdates();
            if (TickReceiver == null)
            {
                TickReceiver = new SyncTickReceiver();
                RegisterReceiver(TickReceiver, new IntentFilter(TickSyncAction));
            }
        }

        protected override void OnPause()
        {
            if (TickReceiver != null)
            {
                UnregisterReceiver(TickReceiver);
                TickReceiver = null;
            }
            base.OnPause();
        }

        /// <summary>
        /// The service keeps running after the screen is gone; only the binding ends here.
        /// </summary>
        protected override void OnDestroy()
        {
            UnbindPositionService();
            base.OnDestroy();
        }

        public virtual void OnSync()
        {
        }

        /// <summary>
        /// The toolbar's home arrow of a back toolbar acts as the back button.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Toolbar of a root screen; its home button is handled by the screen (the drawer).
        /// </summary>
        public void HomeToolbar(string title)
        {
            SetToolbar(title);
        }

        public void BackToolbar(int resTitle)
        {
            BackToolbar(GetString(resTitle));
        }

        /// <summary>
        /// Toolbar with a back arrow that closes the screen.
        /// </summary>
        public void BackToolbar(string title)
        {
            SetToolbar(title);
        }

        private void SetToolbar(string title)
        {
            var toolbar = ToolBar;
            if (toolbar == null)
                return;
            toolbar.Title = title ?? string.Empty;
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        #endregion

        #region Lista

        /// <summary>
        /// Binds the list views of the layout (the common ids recycler and refresher). The list
        /// gets a vertical layout manager, which a screen may replace.
        /// </summary>
        public void Init(ComponentView view)
        {
            switch (view)
            {
                case ComponentView.RecyclerView:
                    Recycler = FindViewById<RecyclerView>(Resource.Id.recycler);
                    Recycler.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));
                    break;
                case ComponentView.Refresher:
                    Refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
                    break;
            }
        }

        /// <summary>
        /// Progress hides the content; Content shows the list and hides the empty state; Refresher
        /// starts the pull-to-refresh spinner.
        /// </summary>
        public void Show(ComponentView state)
        {
            StateViews.Show(state, FindViewById(Resource.Id.progress), FindViewById(Resource.Id.content),
                FindViewById(Resource.Id.empty_state), Recycler, Refresher);
        }

        /// <summary>
        /// Shows the empty (or error) state in place of the list; its button runs onAction.
        /// </summary>
        public void Empty(int resTitle, int resAction, Alert alert, EventHandler onAction)
        {
            EmptyAction = StateViews.Empty(this, FindViewById(Resource.Id.progress), FindViewById(Resource.Id.content),
                FindViewById(Resource.Id.empty_state), Recycler, resTitle, resAction, alert, onAction, EmptyAction);
        }

        #endregion

        #region Sesión

        /// <summary>
        /// Tells the user the account was deactivated; the only button runs onOk. Only one such
        /// dialog is shown at a time.
        /// </summary>
        public void ShowInactiveUserDialog(EventHandler<DialogClickEventArgs> onOk)
        {
            if (IsFinishing || (InactiveUserDialog != null && InactiveUserDialog.IsShowing))
                return;

            InactiveUserDialog = new AlertDialog.Builder(this)
                .SetMessage(Resource.String.inactiveuser)
                .SetCancelable(false)
                .SetPositiveButton(Resource.String.accept, onOk)
                .Show();
        }

        /// <summary>
        /// Asks to start the work day; accept runs onOk, cancel only closes the dialog.
        /// </summary>
        public void ShowStartDayDialog(int resTitle, int resMessage, EventHandler<DialogClickEventArgs> onOk)
        {
            new AlertDialog.Builder(this)
                .SetTitle(resTitle)
                .SetMessage(resMessage)
                .SetCancelable(false)
                .SetPositiveButton(Resource.String.accept, onOk)
                .SetNegativeButton(Resource.String.cancel, (a, b) => { })
                .Show();
        }

        /// <summary>
        /// Ends the session of a user the server marked inactive: the session preferences, the
        /// monitor and sync alarms and the location tracking stop. The inactive flag stays until
        /// the next successful login.
        /// </summary>
        public void KillUser(Action onFinished)
        {
            HideLoader();
            Cls_Login.LogOut(this, onFinished);
        }

        /// <summary>
        /// Log out chosen by the user.
        /// </summary>
        public void LogicalLogOut(Action onDone)
        {
            Cls_Login.LogOut(this, onDone);
        }

        /// <summary>
        /// Back to the login screen, alone on a new task.
        /// </summary>
        public void NavigateToRoot()
        {
            var intent = new Intent(this, typeof(LoginActivity))
                .SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask | ActivityFlags.ClearTask);
            Cls_Utils.StartActivity(this, intent);
            Cls_Utils.Finish(this);
        }

        public bool IsGooglePlayServicesAvailable()
        {
            return GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success;
        }

        public void HideKeyBoard()
        {
            var focus = CurrentFocus;
            if (focus == null)
                return;
            var manager = (InputMethodManager)GetSystemService(InputMethodService);
            manager?.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
        }

        #endregion

        #region Ubicación

        /// <summary>
        /// Starts PositionService (it outlives this screen and keeps SiProVen.Position current) and
        /// binds to it. The choice is kept in the _RequestingLocationUpdates preference.
        /// </summary>
        public void StartLocationUpdates()
        {
            PositionUtils.SetRequestingLocationUpdates(true);
            var intent = new Intent(this, typeof(PositionService));
            StartService(intent);
            if (!Bound && Connection == null)
            {
                Connection = new PositionServiceConnection { Activity = this };
                BindService(intent, Connection, Bind.AutoCreate);
            }
        }

        /// <summary>
        /// Stops the tracking whichever screen started it: the binding of this screen ends and the
        /// service is stopped, which removes its location updates.
        /// </summary>
        public void StopLocationUpdates()
        {
            PositionUtils.SetRequestingLocationUpdates(false);
            PositionService?.RemoveLocationUpdates();
            UnbindPositionService();
            StopService(new Intent(this, typeof(PositionService)));
        }

        private void UnbindPositionService()
        {
            if (Connection != null)
            {
                UnbindService(Connection);
                Connection = null;
            }
            PositionService = null;
            Bound = false;
        }

        #endregion

        #region Imágenes

        /// <summary>
        /// Camera intent whose picture goes to a new file in the app's pictures folder.
        /// </summary>
        public static void ImageIntent(Activity context, Action<Intent, Android.Net.Uri, Java.IO.File> onReady)
        {
            var file = NewPictureFile(context, "jpg");
            var uri = Android.Net.Uri.Parse("file://" + file.AbsolutePath);
            var intent = new Intent(MediaStore.ActionImageCapture);
            intent.PutExtra(MediaStore.ExtraOutput, uri);
            onReady?.Invoke(intent, uri, file);
        }

        /// <summary>
        /// Picker of an existing image. The result is the picked content; the prepared file is the
        /// place a processed copy may be written to.
        /// </summary>
        public static void OpenImagePicker(Activity context, Action<Intent, Android.Net.Uri, Java.IO.File> onReady)
        {
            OpenPicker(context, "image/*", "jpg", onReady);
        }

        /// <summary>
        /// Picker of any file.
        /// </summary>
        public static void OpenFilePicker(Activity context, Action<Intent, Android.Net.Uri, Java.IO.File> onReady)
        {
            OpenPicker(context, "*/*", "dat", onReady);
        }

        private static void OpenPicker(Activity context, string mimeType, string extension, Action<Intent, Android.Net.Uri, Java.IO.File> onReady)
        {
            var file = NewPictureFile(context, extension);
            var uri = Android.Net.Uri.Parse("file://" + file.AbsolutePath);
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType(mimeType);
            intent.AddCategory(Intent.CategoryOpenable);
            onReady?.Invoke(intent, uri, file);
        }

        /// <summary>
        /// A new, not yet existing file named after the current time, in the app's pictures folder
        /// (created when missing).
        /// </summary>
        private static Java.IO.File NewPictureFile(Context context, string extension)
        {
            var directory = ContextCompat.GetExternalFilesDirs(context, Android.OS.Environment.DirectoryPictures)[0].AbsolutePath;
            if (!System.IO.Directory.Exists(directory))
                System.IO.Directory.CreateDirectory(directory);
            var name = string.Format("IMG_{0}.{1}", DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"), extension);
            return new Java.IO.File(System.IO.Path.Combine(directory, name));
        }

        #endregion
    }
}
