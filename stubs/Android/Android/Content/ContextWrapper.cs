// Stand-in for the Android host (Android.Content.ContextWrapper): written from this app's calls.
using System;

namespace Android.Content
{
    public partial class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
