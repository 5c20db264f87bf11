/*
 * Exposes a Java fragment class to C# by forwarding each member over JNI to its Java counterpart.
 * A static peer-member table, keyed by the Java class name, resolves every constructor and method
 * call by a "name.signature" string. Instances are obtained either from the parameterless
 * constructor, which creates a new Java object, or from the static NewInstance overloads, which
 * call Java factory methods and wrap the returned reference. Overloads that take C# strings
 * convert them to Java strings and delegate to the ICharSequence overload with the same parameter
 * count, which builds a JNI argument array, calls Java, then releases its local references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']"
    [global::Android.Runtime.Register("com/github/zalrolia/appintro/AppIntroFragment", DoNotGenerateAcw=true)]
    public sealed class AppIntroFragment : global::Com.Github.Zalrolia.Appintro.AppIntroBaseFragment
    {
        /// <summary>
        /// Hides the base class's member of the same name so callers get this Java class's handle,
        /// taken from the shared peer-member table rather than looked up again.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returning this class's table makes inherited invocation helpers resolve methods against
        /// this Java class instead of the base class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base runtime which Java class and managed type
        /// this binding stands for.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type registered in the peer-member table, which is AppIntroFragment itself.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when an existing Java object must be wrapped; transfer says whether the wrapper
        /// takes over the given reference or leaves it with the caller.
        /// </summary>
        internal AppIntroFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Shared by every member of the class; the class name string must match the Java class
        /// exactly, or every lookup through this table fails.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroFragment", typeof (AppIntroFragment));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/constructor[@name='AppIntroFragment' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe AppIntroFragment () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means a Java object is already attached, so creating a second one
            // is skipped.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // GetType() is passed so the runtime creates an instance of the matching Java
                // type; because the class is sealed, this is always AppIntroFragment.
                JniObjectReference peerReference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // The handle is attached before the constructor runs, and TransferLocalRef hands
                // ownership of the local reference to this wrapper.
                SetHandle (peerReference.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor "()V" on the object allocated by
                // StartCreateInstance.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='getLayoutId' and count(parameter)=0]"
        protected override unsafe int LayoutId {
            // The third Register argument names the connector used to route Java calls of
            // getLayoutId to a managed override.
            [Register ("getLayoutId", "()I", "GetGetLayoutIdHandler")]
            get {
                try {
                    // Dispatches virtually through JNI, so the Java object's own getLayoutId
                    // implementation supplies the value.
                    int __ret = _members.InstanceMethods.InvokeAbstractInt32Method ("getLayoutId.()I", this, null);
                    return __ret;
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=1 and parameter[1][@type='com.github.zalrolia.appintro.model.SliderPage']]"
        [Register ("newInstance", "(Lcom/github/zalrolia/appintro/model/SliderPage;)Lcom/github/zalrolia/appintro/AppIntroFragment;", "")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (global::Com.Github.Zalrolia.Appintro.Model.SliderPage sliderPage)
        {
            try {
                // One JNI argument slot on the stack, valid only for the duration of this call.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null sliderPage is passed to Java as a null reference; otherwise its JNI
                // handle is passed directly.
                __args [0] = new JniArgumentValue (sliderPage == null ? IntPtr.Zero : ((global::Java.Lang.Object) sliderPage).Handle);
                // The key must match the Register signature above; it selects the one-argument
                // static newInstance.
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Lcom/github/zalrolia/appintro/model/SliderPage;)Lcom/github/zalrolia/appintro/AppIntroFragment;", __args);
                // Wraps the returned reference as an AppIntroFragment; TransferLocalRef means the
                // wrapper takes ownership of the local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroFragment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Only the raw handle went to Java, so this keeps sliderPage from being collected
                // while the call was still running.
                GC.KeepAlive (sliderPage);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=4 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='java.lang.CharSequence'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [Obsolete ("deprecated")]
        [Register ("newInstance", "(Ljava/lang/CharSequence;Ljava/lang/CharSequence;II)Lcom/github/zalrolia/appintro/AppIntroFragment;", "")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (global::Java.Lang.ICharSequence title, global::Java.Lang.ICharSequence description, int imageDrawable, int bgColor)
        {
            // Each ToLocalJniHandle call produces a local reference that this method owns and
            // deletes in the finally block.
            IntPtr native_title = CharSequence.ToLocalJniHandle (title);
            IntPtr native_description = CharSequence.ToLocalJniHandle (description);
            try {
                // Slot order must match the signature: title, description, then the two int
                // values.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (native_title);
                __args [1] = new JniArgumentValue (native_description);
                // The ints are passed through unchanged as Java int arguments.
                __args [2] = new JniArgumentValue (imageDrawable);
                __args [3] = new JniArgumentValue (bgColor);
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Ljava/lang/CharSequence;Ljava/lang/CharSequence;II)Lcom/github/zalrolia/appintro/AppIntroFragment;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroFragment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Deleting in finally releases the local references even if the Java call throws,
                // so repeated calls do not fill the JNI local reference table.
                JNIEnv.DeleteLocalRef (native_title);
                JNIEnv.DeleteLocalRef (native_description);
                // The managed title and description objects are kept reachable until their handles
                // have been used and released.
                GC.KeepAlive (title);
                GC.KeepAlive (description);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
        [Obsolete ("deprecated")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (string title, string description, int imageDrawable, int bgColor)
        {
            // Java.Lang.String implements ICharSequence, so wrapping lets the CharSequence
            // overload do the JNI work; a null string stays null.
            global::Java.Lang.String jls_title = title == null ? null : new global::Java.Lang.String (title);
            global::Java.Lang.String jls_description = description == null ? null : new global::Java.Lang.String (description);
            // Because the arguments are typed Java.Lang.String, overload resolution picks the
            // four-parameter ICharSequence form rather than this method again.
            global::Com.Github.Zalrolia.Appintro.AppIntroFragment __ret = NewInstance (jls_title, jls_description, imageDrawable, bgColor);
            // The temporary Java strings are disposed after the call; the returned fragment holds
            // its own reference, so it is unaffected.
            jls_title?.Dispose ();
            jls_description?.Dispose ();
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=6 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.CharSequence'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
        [Obsolete ("deprecated")]
        [Register ("newInstance", "(Ljava/lang/CharSequence;Ljava/lang/String;Ljava/lang/CharSequence;Ljava/lang/String;II)Lcom/github/zalrolia/appintro/AppIntroFragment;", "")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (global::Java.Lang.ICharSequence title, string titleTypeface, global::Java.Lang.ICharSequence description, string descTypeface, int imageDrawable, int bgColor)
        {
            IntPtr native_title = CharSequence.ToLocalJniHandle (title);
            // Typeface names are plain C# strings, so JNIEnv.NewString creates Java string local
            // references for them directly, without an ICharSequence wrapper.
            IntPtr native_titleTypeface = JNIEnv.NewString (titleTypeface);
            IntPtr native_description = CharSequence.ToLocalJniHandle (description);
            IntPtr native_descTypeface = JNIEnv.NewString (descTypeface);
            try {
                // Six slots in signature order: title, title typeface, description, description
                // typeface, then the two ints.
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue (native_title);
                __args [1] = new JniArgumentValue (native_titleTypeface);
                __args [2] = new JniArgumentValue (native_description);
                __args [3] = new JniArgumentValue (native_descTypeface);
                __args [4] = new JniArgumentValue (imageDrawable);
                __args [5] = new JniArgumentValue (bgColor);
                // Selects the six-argument Java newInstance whose String parameters carry the
                // typeface names.
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Ljava/lang/CharSequence;Ljava/lang/String;Ljava/lang/CharSequence;Ljava/lang/String;II)Lcom/github/zalrolia/appintro/AppIntroFragment;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroFragment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // All four local references created above are deleted here, on success or failure.
                JNIEnv.DeleteLocalRef (native_title);
                JNIEnv.DeleteLocalRef (native_titleTypeface);
                JNIEnv.DeleteLocalRef (native_description);
                JNIEnv.DeleteLocalRef (native_descTypeface);
                // Only title and description are kept alive because they are the managed objects
                // whose handles were borrowed.
                GC.KeepAlive (title);
                GC.KeepAlive (description);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
        [Obsolete ("deprecated")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (string title, string titleTypeface, string description, string descTypeface, int imageDrawable, int bgColor)
        {
            // Only title and description are wrapped; the typeface strings are passed through as
            // C# strings for the delegate to convert.
            global::Java.Lang.String jls_title = title == null ? null : new global::Java.Lang.String (title);
            global::Java.Lang.String jls_description = description == null ? null : new global::Java.Lang.String (description);
            // The argument types resolve to the six-parameter ICharSequence overload, which
            // performs the JNI call.
            global::Com.Github.Zalrolia.Appintro.AppIntroFragment __ret = NewInstance (jls_title, titleTypeface, jls_description, descTypeface, imageDrawable, bgColor);
            // Disposal releases the wrapper strings created in this method; the typeface
            // conversions are cleaned up inside the delegate.
            jls_title?.Dispose ();
            jls_description?.Dispose ();
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=8 and parameter[1][@type='java.lang.CharSequence'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.CharSequence'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int']]"
        [Register ("newInstance", "(Ljava/lang/CharSequence;Ljava/lang/String;Ljava/lang/CharSequence;Ljava/lang/String;IIII)Lcom/github/zalrolia/appintro/AppIntroFragment;", "")]
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (global::Java.Lang.ICharSequence title, string titleTypeface, global::Java.Lang.ICharSequence description, string descTypeface, int imageDrawable, int bgColor, int titleColor, int descColor)
        {
            // Same conversion pattern as the six-parameter form, with two more int arguments
            // appended.
            IntPtr native_title = CharSequence.ToLocalJniHandle (title);
            IntPtr native_titleTypeface = JNIEnv.NewString (titleTypeface);
            IntPtr native_description = CharSequence.ToLocalJniHandle (description);
            IntPtr native_descTypeface = JNIEnv.NewString (descTypeface);
            try {
                // Eight slots in signature order: the two text and typeface pairs, then image,
                // background, title and description color ints.
                JniArgumentValue* __args = stackalloc JniArgumentValue [8];
                __args [0] = new JniArgumentValue (native_title);
                __args [1] = new JniArgumentValue (native_titleTypeface);
                __args [2] = new JniArgumentValue (native_description);
                __args [3] = new JniArgumentValue (native_descTypeface);
                __args [4] = new JniArgumentValue (imageDrawable);
                __args [5] = new JniArgumentValue (bgColor);
                // titleColor and descColor fill the two slots that the six-parameter form lacks.
                __args [6] = new JniArgumentValue (titleColor);
                __args [7] = new JniArgumentValue (descColor);
                // Unlike the four- and six-parameter forms, this eight-parameter form carries no
                // Obsolete attribute.
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("newInstance.(Ljava/lang/CharSequence;Ljava/lang/String;Ljava/lang/CharSequence;Ljava/lang/String;IIII)Lcom/github/zalrolia/appintro/AppIntroFragment;", __args);
                return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroFragment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Released in finally so that a failed Java call does not leak local references.
                JNIEnv.DeleteLocalRef (native_title);
                JNIEnv.DeleteLocalRef (native_titleTypeface);
                JNIEnv.DeleteLocalRef (native_description);
                JNIEnv.DeleteLocalRef (native_descTypeface);
                GC.KeepAlive (title);
                GC.KeepAlive (description);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroFragment']/method[@name='newInstance' and count(parameter)=8 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int']]"
        public static unsafe global::Com.Github.Zalrolia.Appintro.AppIntroFragment NewInstance (string title, string titleTypeface, string description, string descTypeface, int imageDrawable, int bgColor, int titleColor, int descColor)
        {
            // Converts title and description to Java strings so the call resolves to the
            // eight-parameter ICharSequence overload.
            global::Java.Lang.String jls_title = title == null ? null : new global::Java.Lang.String (title);
            global::Java.Lang.String jls_description = description == null ? null : new global::Java.Lang.String (description);
            // Typefaces and all four ints are forwarded unchanged.
            global::Com.Github.Zalrolia.Appintro.AppIntroFragment __ret = NewInstance (jls_title, titleTypeface, jls_description, descTypeface, imageDrawable, bgColor, titleColor, descColor);
            // The temporary Java strings are disposed only after the Java factory call has
            // returned.
            jls_title?.Dispose ();
            jls_description?.Dispose ();
            return __ret;
        }

    }
}
