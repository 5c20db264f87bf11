// Stand-in for the Android host (Android.Text.Method): written from this app's calls.
using System;
using Android.Runtime;

namespace Android.Text.Method
{
    public partial interface IMovementMethod : IJavaObject
    {
    }

    public partial interface ITransformationMethod : IJavaObject
    {
    }

    public partial class BaseMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public BaseMovementMethod()
        {
        }

        protected BaseMovementMethod(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class ScrollingMovementMethod : BaseMovementMethod
    {
        public ScrollingMovementMethod()
        {
        }

        protected ScrollingMovementMethod(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class LinkMovementMethod : ScrollingMovementMethod
    {
        private static LinkMovementMethod instance;

        public LinkMovementMethod()
        {
        }

        protected LinkMovementMethod(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static IMovementMethod Instance => instance ??= new LinkMovementMethod();
    }

    public partial class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        private static PasswordTransformationMethod instance;

        public PasswordTransformationMethod()
        {
        }

        protected PasswordTransformationMethod(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static PasswordTransformationMethod Instance => instance ??= new PasswordTransformationMethod();
    }
}
