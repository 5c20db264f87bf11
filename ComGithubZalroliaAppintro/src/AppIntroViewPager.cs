using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroViewPager']"
    [global::Android.Runtime.Register ("com/github/zalrolia/appintro/AppIntroViewPager", DoNotGenerateAcw=true)]
    public class AppIntroViewPager : global::Android.Support.V4.View.ViewPager
    {
        // Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroViewPager']/interface[@name='AppIntroViewPager.OnNextPageRequestedListener']"
        [Register ("com/github/zalrolia/appintro/AppIntroViewPager$OnNextPageRequestedListener", "", "Com.Github.Zalrolia.Appintro.AppIntroViewPager/IOnNextPageRequestedListenerInvoker")]
        public partial interface IOnNextPageRequestedListener : IJavaObject
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroViewPager']/interface[@name='AppIntroViewPager.OnNextPageRequestedListener']/method[@name='onCanRequestNextPage' and count(parameter)=0]"
            [Register ("onCanRequestNextPage", "()Z", "GetOnCanRequestNextPageHandler:Com.Github.Zalrolia.Appintro.AppIntroViewPager/IOnNextPageRequestedListenerInvoker, XamarinAppIntro")]
            bool OnCanRequestNextPage ();

            // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroViewPager']/interface[@name='AppIntroViewPager.OnNextPageRequestedListener']/method[@name='onIllegallyRequestedNextPage' and count(parameter)=0]"
            [Register ("onIllegallyRequestedNextPage", "()V", "GetOnIllegallyRequestedNextPageHandler:Com.Github.Zalrolia.Appintro.AppIntroViewPager/IOnNextPageRequestedListenerInvoker, XamarinAppIntro")]
            void OnIllegallyRequestedNextPage ();

        }

        [global::Android.Runtime.Register ("com/github/zalrolia/appintro/AppIntroViewPager$OnNextPageRequestedListener", DoNotGenerateAcw=true)]
        internal partial class IOnNextPageRequestedListenerInvoker : global::Java.Lang.Object, IOnNextPageRequestedListener {
            /// <summary>
            /// Wraps a Java object that implements the listener but has no managed peer. Each call
            /// goes through JNI by name and signature.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroViewPager$OnNextPageRequestedListener", typeof (IOnNextPageRequestedListenerInvoker));
            /// <summary>
            /// Kept per instance, not static: it holds the runtime class of the wrapped object,
            /// which can differ between listeners.
            /// </summary>
            IntPtr class_ref;

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            internal IOnNextPageRequestedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
            {
                var lref = JNIEnv.GetObjectClass (Handle);
                // A global reference is kept for the life of the invoker. The local one is deleted
                // right away so it does not occupy the local reference table.
                class_ref = JNIEnv.NewGlobalRef (lref);
                JNIEnv.DeleteLocalRef (lref);
            }

            static Delegate cb_onCanRequestNextPage;
#pragma warning disable 0169
            /// <summary>
            /// The delegate is built once. It is reached only through the handler name in the
            /// interface's Register attribute.
            /// </summary>
            static Delegate GetOnCanRequestNextPageHandler ()
            {
                if (cb_onCanRequestNextPage == null)
                    cb_onCanRequestNextPage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_OnCanRequestNextPage);
                return cb_onCanRequestNextPage;
            }

            /// <summary>
            /// Called from Java. The managed listener's answer is returned as the Java boolean
            /// result.
            /// </summary>
            static bool n_OnCanRequestNextPage (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Github.Zalrolia.Appintro.AppIntroViewPager.IOnNextPageRequestedListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroViewPager.IOnNextPageRequestedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.OnCanRequestNextPage ();
            }
#pragma warning restore 0169

            static Delegate cb_onIllegallyRequestedNextPage;
#pragma warning disable 0169
            static Delegate GetOnIllegallyRequestedNextPageHandler ()
            {
                if (cb_onIllegallyRequestedNextPage == null)
                    cb_onIllegallyRequestedNextPage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnIllegallyRequestedNextPage);
                return cb_onIllegallyRequestedNextPage;
            }

            /// <summary>
            /// Called from Java. DoNotTransfer is used because the reference still belongs to the
            /// Java caller.
            /// </summary>
            static void n_OnIllegallyRequestedNextPage (IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Github.Zalrolia.Appintro.AppIntroViewPager.IOnNextPageRequestedListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroViewPager.IOnNextPageRequestedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnIllegallyRequestedNextPage ();
            }
#pragma warning restore 0169

            /// <summary>
            /// The key string must match the Java method's name and "()Z" signature exactly.
            /// </summary>
            public unsafe bool OnCanRequestNextPage ()
            {
                const string __id = "onCanRequestNextPage.()Z";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                    return __rm;
                } finally {
                }
            }

            /// <summary>
            /// Forwards to the Java listener. It has no return value and no arguments.
            /// </summary>
            public unsafe void OnIllegallyRequestedNextPage ()
            {
                const string __id = "onIllegallyRequestedNextPage.()V";
                try {
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
                } finally {
                }
            }

        }

        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// The only constructor wraps an existing Java view pager. The transfer value decides who
        /// releases the reference.
        /// </summary>
        protected AppIntroViewPager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// The Java class name must match the Register attribute on the class.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroViewPager", typeof (AppIntroViewPager));

    }
}
