// Stand-in for the Android host (Java.Interop.JniObjectReference): written from the binding's calls.
using System;

namespace Java.Interop
{
    /// <summary>A JNI reference: a handle of the stand-in's object table (JniHandles).</summary>
    public partial struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
