using System;
using Android.Runtime;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='IndicatorController']"
    [Register ("com/github/zalrolia/appintro/IndicatorController", "", "Com.Github.Zalrolia.Appintro.IIndicatorControllerInvoker")]
    public partial interface IIndicatorController : IJavaObject
    {
    }

    [global::Android.Runtime.Register ("com/github/zalrolia/appintro/IndicatorController", DoNotGenerateAcw=true)]
    internal partial class IIndicatorControllerInvoker : global::Java.Lang.Object, IIndicatorController {
        /// <summary>
        /// Used when a Java IndicatorController object has no managed peer.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/IndicatorController", typeof (IIndicatorControllerInvoker));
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

        /// <summary>
        /// Keeps a global reference to the wrapped object's runtime class. The local reference is
        /// released right away.
        /// </summary>
        internal IIndicatorControllerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
            var lref = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (lref);
            JNIEnv.DeleteLocalRef (lref);
        }

    }
}
