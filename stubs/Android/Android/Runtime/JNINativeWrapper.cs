// Stand-in for the Android host (Android.Runtime.JNINativeWrapper): written from the binding's calls.
using System;

namespace Android.Runtime
{
    public static partial class JNINativeWrapper
    {
        /// <summary>The connector's delegate itself: the stand-in's Java side calls it directly (JniDispatch).</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
