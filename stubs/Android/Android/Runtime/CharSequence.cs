// Stand-in for the Android host (Android.Runtime.CharSequence): written from the binding's calls.
using System;
using Java.Interop;

namespace Android.Runtime
{
    public static partial class CharSequence
    {
        /// <summary>A new local reference to the Java side of the text (IntPtr.Zero for null).</summary>
        public static IntPtr ToLocalJniHandle(Java.Lang.ICharSequence value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }
            return JniHandles.NewRef(value is Java.Lang.Object peer ? JniHandles.JavaSideOf(peer) : value.ToString());
        }
    }
}
