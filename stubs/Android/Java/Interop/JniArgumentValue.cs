// Stand-in for the Android host (Java.Interop.JniArgumentValue): written from the binding's calls.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    /// <summary>One JNI argument (a jvalue union); which field is meant follows from the method's signature.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public partial struct JniArgumentValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;

        public JniArgumentValue(bool value)
        {
            this = default(JniArgumentValue);
            z = value;
        }

        public JniArgumentValue(int value)
        {
            this = default(JniArgumentValue);
            i = value;
        }

        public JniArgumentValue(float value)
        {
            this = default(JniArgumentValue);
            f = value;
        }

        public JniArgumentValue(IntPtr value)
        {
            this = default(JniArgumentValue);
            l = value;
        }
    }
}

namespace Java.Interop
{
    /// <summary>
    /// The type the `null` argument list binds to when a call is written outside an unsafe context (the binding's
    /// IsRtl and ISlideBackgroundColorHolderInvoker.DefaultBackgroundColor do so); never instantiated. Its
    /// conversion to JniArgumentValue* makes those overloads the better match for `null` only.
    /// </summary>
    public sealed class JniNoArguments
    {
        private JniNoArguments()
        {
        }

        public static unsafe implicit operator JniArgumentValue*(JniNoArguments none)
        {
            return null;
        }
    }
}
