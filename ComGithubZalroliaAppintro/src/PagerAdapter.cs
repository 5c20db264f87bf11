using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='PagerAdapter']"
    [global::Android.Runtime.Register ("com/github/zalrolia/appintro/PagerAdapter", DoNotGenerateAcw=true)]
    public class PagerAdapter : global::Java.Lang.Object
    {
        /// <summary>
        /// Handle of the Java PagerAdapter class, looked up through the member table.
        /// </summary>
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
        /// This is the only constructor, so instances come from wrapping existing Java objects or
        /// from subclasses calling it with a handle.
        /// </summary>
        protected PagerAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// The Java class name must match the Register attribute on the class.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/PagerAdapter", typeof (PagerAdapter));

    }
}
