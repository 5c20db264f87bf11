// Stand-in for the Android host (Android.Support.V4.App.FragmentActivity): written from this app's calls.
using System;

namespace Android.Support.V4.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
        private FragmentManager fragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));
    }
}
