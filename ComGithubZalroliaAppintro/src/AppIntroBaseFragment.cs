using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBaseFragment']"
    [global::Android.Runtime.Register ("com/github/zalrolia/appintro/AppIntroBaseFragment", DoNotGenerateAcw=true)]
    public abstract class AppIntroBaseFragment : global::Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Handle of the Java AppIntroBaseFragment class, looked up through the member table.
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
        /// Wraps an existing Java fragment. The transfer value decides who releases the reference.
        /// </summary>
        protected AppIntroBaseFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// The Java class name must match the Register attribute, or member lookups go to the wrong
        /// class.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroBaseFragment", typeof (AppIntroBaseFragment));

        static Delegate cb_getLayoutId;
#pragma warning disable 0169
        /// <summary>
        /// The delegate is built once and reused. The Register attribute on LayoutId names this
        /// handler.
        /// </summary>
        static Delegate GetGetLayoutIdHandler ()
        {
            if (cb_getLayoutId == null)
                cb_getLayoutId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLayoutId);
            return cb_getLayoutId;
        }

        /// <summary>
        /// Java's getLayoutId lands here and returns the managed LayoutId of the peer, so every
        /// managed subclass's value reaches Java.
        /// </summary>
        static int n_GetLayoutId (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Github.Zalrolia.Appintro.AppIntroBaseFragment __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBaseFragment> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.LayoutId;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBaseFragment']/method[@name='getLayoutId' and count(parameter)=0]"
        protected abstract int LayoutId {
            // Abstract: each subclass supplies the layout resource id that Java asks for through
            // n_GetLayoutId.
            [Register ("getLayoutId", "()I", "GetGetLayoutIdHandler")]
            get;
        }

    }
}
