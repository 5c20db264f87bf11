// Stand-in for the Android host (Android.App.Activity): written from this app's calls.
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    public partial class Activity : ContextThemeWrapper
    {
        private MenuInflater menuInflater;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        public MenuInflater MenuInflater => menuInflater ?? (menuInflater = new MenuInflater(this));

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public Application Application => Phone.Application;

        /// <summary>The focused view of the screen (null when none).</summary>
        public View CurrentFocus => View.StandInFocused;

        /// <summary>The view set by SetContentView (the screen).</summary>
        public View StandInContentView { get; private set; }

        /// <summary>The options menu as last built by OnCreateOptionsMenu/OnPrepareOptionsMenu (null before).</summary>
        public IMenu StandInOptionsMenu { get; private set; }

        internal Result StandInResultCode { get; private set; } = Result.Canceled;

        internal Intent StandInResultData { get; private set; }

        internal ActivityStack.Request StandInRequest { get; set; }

        internal string StandInState { get; set; } = "new";

        public virtual void SetContentView(int layoutResID)
        {
            StandInContentView = LayoutInflater.From(this).Inflate(layoutResID, null);
        }

        public virtual void SetContentView(View view)
        {
            StandInContentView = view;
        }

        public View FindViewById(int id)
        {
            if (id == Android.Resource.Id.Content)
            {
                // The window's content frame exists before SetContentView, as on a device.
                return StandInContentView ?? (StandInContentView = new Android.Widget.FrameLayout(this));
            }
            return StandInContentView?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public virtual void Finish()
        {
            ActivityStack.Finish(this);
        }

        public void InvalidateOptionsMenu()
        {
            if (StandInState == "resumed" || StandInOptionsMenu != null)
            {
                StandInBuildMenu();
            }
        }

        /// <summary>
        /// Does nothing in this stub. On Android it sets the enter and exit animations of the
        /// transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RunOnUiThread(Action action)
        {
            if (Phone.IsUiThread)
            {
                action();
            }
            else
            {
                Phone.Post(action);
            }
        }

        public void SetResult(Result resultCode)
        {
            StandInResultCode = resultCode;
            StandInResultData = null;
        }

        public void SetResult(Result resultCode, Intent data)
        {
            StandInResultCode = resultCode;
            StandInResultData = data;
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityStack.Start(this, intent, requestCode, null);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Nothing here checks that overrides call the base. On Android, an OnCreate, OnStart,
        /// OnResume, OnPause, OnStop or OnDestroy override that skips the base call throws
        /// SuperNotCalledException.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            // Android's default: the menu is shown.
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        internal void StandInCreate(Bundle state)
        {
            OnCreate(state);
        }

        internal void StandInRestart()
        {
            OnRestart();
        }

        internal void StandInNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        internal void StandInStart()
        {
            OnStart();
        }

        internal void StandInResume()
        {
            OnResume();
        }

        internal void StandInPause()
        {
            OnPause();
        }

        internal void StandInStop()
        {
            OnStop();
        }

        internal void StandInDestroy()
        {
            OnDestroy();
        }

        internal void StandInSaveState(Bundle outState)
        {
            OnSaveInstanceState(outState);
        }

        internal void StandInActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>Builds the options menu as Android does when the screen shows it.</summary>
        public void StandInBuildMenu()
        {
            IMenu menu = new StandInMenu(this);
            if (OnCreateOptionsMenu(menu))
            {
                OnPrepareOptionsMenu(menu);
                StandInOptionsMenu = menu;
            }
            else
            {
                StandInOptionsMenu = null;
            }
        }

        /// <summary>The user chooses an item of the options menu (or the toolbar's home button).</summary>
        public bool StandInSelectMenuItem(IMenuItem item)
        {
            return OnOptionsItemSelected(item);
        }
    }
}
