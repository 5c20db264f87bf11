// Stand-in for the Android host (Android.Support.V7.App: AppCompatActivity, ActionBar, AppCompatDelegate): written from this app's calls.
using System;

namespace Android.Support.V7.App
{
    public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        private ActionBar actionBar;

        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The action bar (the toolbar given to SetSupportActionBar, or the window's own).</summary>
        public ActionBar SupportActionBar => actionBar ?? (actionBar = new ActionBar());

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            SupportActionBar.Toolbar = toolbar;
        }
    }

    public partial class ActionBar : Java.Lang.Object
    {
        /// <summary>The toolbar standing as this action bar (null for the window's own bar).</summary>
        public Android.Support.V7.Widget.Toolbar Toolbar { get; internal set; }

        public string Title { get; set; }

        public bool StandInShowTitle { get; private set; } = true;

        public bool StandInHomeAsUp { get; private set; }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
            StandInShowTitle = showTitle;
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            StandInHomeAsUp = showHomeAsUp;
        }
    }

    public partial class AppCompatDelegate : Java.Lang.Object
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }
}
