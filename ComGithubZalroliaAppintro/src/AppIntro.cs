using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntro']"
    [global::Android.Runtime.Register ("com/github/zalrolia/appintro/AppIntro", DoNotGenerateAcw=true)]
    public abstract class AppIntro : global::Com.Github.Zalrolia.Appintro.AppIntroBase
    {
        /// <summary>
        /// The `new` hides the base class's class_ref, so code in this type resolves the handle of
        /// the Java AppIntro class rather than the AppIntroBase class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// These must name this exact type. The runtime compares them with the instance's actual
        /// type when it decides how to dispatch calls into Java.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object. The transfer value decides whether this wrapper takes
        /// over the given reference or only borrows it.
        /// </summary>
        protected AppIntro (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// The Java class name must match the Register attribute on the class. The `new` keeps this
        /// member table separate from the base class's table.
        /// </summary>
        internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntro", typeof (AppIntro));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntro']/constructor[@name='AppIntro' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe AppIntro () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when Java created the object and is attaching this managed
            // peer. Creating a second Java instance here would leave two Java objects for one
            // peer.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // GetType() is used rather than typeof(AppIntro), so a managed subclass gets an
                // instance of its own Java class.
                JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // The handle is set before FinishCreateInstance so that this peer is already known
                // while the constructor finishes. TransferLocalRef hands the local reference to
                // the wrapper, which then owns it.
                SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntro']/method[@name='getLayoutId' and count(parameter)=0]"
        protected override unsafe int LayoutId {
            [Register ("getLayoutId", "()I", "GetGetLayoutIdHandler")]
            get {
                try {
                    // The lookup key is the Java name plus its JNI signature. Both must match the
                    // Java method exactly, or the method is not found.
                    int __ret = _members.InstanceMethods.InvokeVirtualInt32Method ("getLayoutId.()I", this, null);
                    return __ret;
                } finally {
                }
            }
        }

        /// <summary>
        /// The delegate is created once and then reused. The runtime reaches it only through the
        /// handler name in the Register attribute, which is why the unused-member warning is
        /// disabled.
        /// </summary>
        static Delegate cb_setColorDoneText_I;
#pragma warning disable 0169
        static Delegate GetSetColorDoneText_IHandler ()
        {
            if (cb_setColorDoneText_I == null)
                cb_setColorDoneText_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetColorDoneText_I);
            return cb_setColorDoneText_I;
        }

        /// <summary>
        /// Entry point for calls from Java. DoNotTransfer is used because the reference to this
        /// object still belongs to the Java caller.
        /// </summary>
        static void n_SetColorDoneText_I (IntPtr jnienv, IntPtr native__this, int colorDoneText)
        {
            global::Com.Github.Zalrolia.Appintro.AppIntro __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntro> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetColorDoneText (colorDoneText);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntro']/method[@name='setColorDoneText' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setColorDoneText", "(I)V", "GetSetColorDoneText_IHandler")]
        public virtual unsafe void SetColorDoneText (int colorDoneText)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (colorDoneText);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setColorDoneText.(I)V", this, __args);
            } finally {
            }
        }

        static Delegate cb_setDoneText_Ljava_lang_CharSequence_;
#pragma warning disable 0169
        static Delegate GetSetDoneText_Ljava_lang_CharSequence_Handler ()
        {
            if (cb_setDoneText_Ljava_lang_CharSequence_ == null)
                cb_setDoneText_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDoneText_Ljava_lang_CharSequence_);
            return cb_setDoneText_Ljava_lang_CharSequence_;
        }

        static void n_SetDoneText_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
        {
            global::Com.Github.Zalrolia.Appintro.AppIntro __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntro> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.ICharSequence text = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_text, JniHandleOwnership.DoNotTransfer);
            __this.SetDoneText (text);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntro']/method[@name='setDoneText' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
        [Register ("setDoneText", "(Ljava/lang/CharSequence;)V", "GetSetDoneText_Ljava_lang_CharSequence_Handler")]
        public virtual unsafe void SetDoneText (global::Java.Lang.ICharSequence text)
        {
            // The local reference is created for this call only and is deleted in finally, whether
            // or not the Java call throws.
            IntPtr native_text = CharSequence.ToLocalJniHandle (text);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_text);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setDoneText.(Ljava/lang/CharSequence;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_text);
                // Keeps text reachable until the Java call has returned, so its Java object cannot
                // be collected while only the raw handle refers to it.
                GC.KeepAlive (text);
            }
        }

        /// <summary>
        /// Wraps the string in a temporary Java string and disposes it after the call. A null
        /// string is passed on as null.
        /// </summary>
        public void SetDoneText (string text)
        {
            global::Java.Lang.String jls_text = text == null ? null : new global::Java.Lang.String (text);
            SetDoneText (jls_text);
            jls_text?.Dispose ();
        }

    }
}
