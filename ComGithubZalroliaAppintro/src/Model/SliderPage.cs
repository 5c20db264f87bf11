/*
 * Wraps a Java SliderPage object so that managed code can read and write its title, description,
 * colors, typefaces and image drawable through JNI. Each property accessor builds a
 * "name.signature" id and calls the matching Java method through the shared _members table. Each
 * n_ method does the reverse: it turns a Java call into a managed property access on the object
 * found for native__this. The Get...Handler methods create and cache the delegates for those n_
 * methods. Text is offered both as ICharSequence properties and as plain string views built on
 * them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']"
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/model/SliderPage", DoNotGenerateAcw=true)]
	public class SliderPage : global::Java.Lang.Object {

		/// <summary>
		/// Static and shared by all instances; it holds the Java SliderPage class and resolves and
		/// caches the method ids that the accessors look up by their __id strings.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/model/SliderPage", typeof (SliderPage));

		/// <summary>
		/// Reads the class handle from _members on each access instead of keeping a reference of
		/// its own.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the interface invoker, which reports each object's runtime class, this reports
		/// the declared SliderPage class, and ThresholdType is the managed SliderPage type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the base class whether it takes over
		/// javaReference or must leave it to the caller.
		/// </summary>
		protected SliderPage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/constructor[@name='SliderPage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SliderPage ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// A non-zero handle means a Java instance is already bound to this object, so none is
			// created; otherwise a second Java object would be made and the first left behind.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			try {
				// Creation happens in two steps for the ()V constructor and the runtime type from
				// GetType(), which may be a managed subclass. SetHandle must run between them,
				// taking ownership of the returned local reference, so that this object is bound
				// to the Java instance before FinishCreateInstance completes construction.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for n_GetBgColor; it stays null until GetGetBgColorHandler first runs.
		/// </summary>
		static Delegate cb_getBgColor;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on BgColor's getter so that Java calls to getBgColor can
		/// reach a managed override. The delegate is created once and then reused.
		/// </summary>
		static Delegate GetGetBgColorHandler ()
		{
			if (cb_getBgColor == null)
				cb_getBgColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBgColor);
			return cb_getBgColor;
		}

		/// <summary>
		/// The reference in native__this is owned by the calling Java frame, so the object is
		/// looked up with DoNotTransfer. BgColor is virtual, so an override in a subclass is what
		/// runs.
		/// </summary>
		static int n_GetBgColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BgColor;
		}
#pragma warning restore 0169

		static Delegate cb_setBgColor_I;
#pragma warning disable 0169
		static Delegate GetSetBgColor_IHandler ()
		{
			if (cb_setBgColor_I == null)
				cb_setBgColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBgColor_I);
			return cb_setBgColor_I;
		}

		/// <summary>
		/// Same path for the setter: the int from Java is assigned to the virtual BgColor.
		/// </summary>
		static void n_SetBgColor_I (IntPtr jnienv, IntPtr native__this, int bgColor)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BgColor = bgColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both accessors pass the int through unchanged; no range or color check happens on the
		/// managed side.
		/// </summary>
		public virtual unsafe int BgColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getBgColor' and count(parameter)=0]"
			[Register ("getBgColor", "()I", "GetGetBgColorHandler")]
			get {
				const string __id = "getBgColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setBgColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setBgColor", "(I)V", "GetSetBgColor_IHandler")]
			set {
				const string __id = "setBgColor.(I)V";
				try {
					// The one int argument sits in a single stack slot that lives only for this
					// call; (I)V means one int in and no result.
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
				}
			}
		}

		static Delegate cb_getDescColor;
#pragma warning disable 0169
		static Delegate GetGetDescColorHandler ()
		{
			if (cb_getDescColor == null)
				cb_getDescColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDescColor);
			return cb_getDescColor;
		}

		/// <summary>
		/// Mirrors n_GetBgColor for the description color.
		/// </summary>
		static int n_GetDescColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DescColor;
		}
#pragma warning restore 0169

		static Delegate cb_setDescColor_I;
#pragma warning disable 0169
		static Delegate GetSetDescColor_IHandler ()
		{
			if (cb_setDescColor_I == null)
				cb_setDescColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDescColor_I);
			return cb_setDescColor_I;
		}

		static void n_SetDescColor_I (IntPtr jnienv, IntPtr native__this, int descColor)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DescColor = descColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int pattern as BgColor, bound to getDescColor and setDescColor.
		/// </summary>
		public virtual unsafe int DescColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getDescColor' and count(parameter)=0]"
			[Register ("getDescColor", "()I", "GetGetDescColorHandler")]
			get {
				const string __id = "getDescColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setDescColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDescColor", "(I)V", "GetSetDescColor_IHandler")]
			set {
				const string __id = "setDescColor.(I)V";
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					// The value is copied into the stack slot, so nothing needs releasing
					// afterwards.
					__w [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
				}
			}
		}

		static Delegate cb_getDescTypeface;
#pragma warning disable 0169
		static Delegate GetGetDescTypefaceHandler ()
		{
			if (cb_getDescTypeface == null)
				cb_getDescTypeface = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDescTypeface);
			return cb_getDescTypeface;
		}

		static IntPtr n_GetDescTypeface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a jstring back, so the managed string is turned into a new Java string
			// and that handle is returned to the caller.
			return JNIEnv.NewString (__this.DescTypeface);
		}
#pragma warning restore 0169

		static Delegate cb_setDescTypeface_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetDescTypeface_Ljava_lang_String_Handler ()
		{
			if (cb_setDescTypeface_Ljava_lang_String_ == null)
				cb_setDescTypeface_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDescTypeface_Ljava_lang_String_);
			return cb_setDescTypeface_Ljava_lang_String_;
		}

		static void n_SetDescTypeface_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_descTypeface)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming string handle stays owned by Java (DoNotTransfer); GetString only
			// builds a managed string from it.
			string descTypeface = JNIEnv.GetString (native_descTypeface, JniHandleOwnership.DoNotTransfer);
			__this.DescTypeface = descTypeface;
		}
#pragma warning restore 0169

		public virtual unsafe string DescTypeface {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getDescTypeface' and count(parameter)=0]"
			[Register ("getDescTypeface", "()Ljava/lang/String;", "GetGetDescTypefaceHandler")]
			get {
				const string __id = "getDescTypeface.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// InvokeVirtualObjectMethod returns a local reference. TransferLocalRef lets
					// GetString release it after reading, so repeated reads do not fill the local
					// reference table.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setDescTypeface' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setDescTypeface", "(Ljava/lang/String;)V", "GetSetDescTypeface_Ljava_lang_String_Handler")]
			set {
				const string __id = "setDescTypeface.(Ljava/lang/String;)V";
				// The local reference is created before the try so that the finally can delete it
				// whether or not the Java call throws; each assignment then leaves no extra
				// reference behind.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getDescription;
#pragma warning disable 0169
		static Delegate GetGetDescriptionHandler ()
		{
			if (cb_getDescription == null)
				cb_getDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDescription);
			return cb_getDescription;
		}

		static IntPtr n_GetDescription (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a local reference to the text held in
			// DescriptionFormatted.
			return CharSequence.ToLocalJniHandle (__this.DescriptionFormatted);
		}
#pragma warning restore 0169

		static Delegate cb_setDescription_Ljava_lang_CharSequence_;
#pragma warning disable 0169
		static Delegate GetSetDescription_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setDescription_Ljava_lang_CharSequence_ == null)
				cb_setDescription_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDescription_Ljava_lang_CharSequence_);
			return cb_setDescription_Ljava_lang_CharSequence_;
		}

		static void n_SetDescription_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_description)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The CharSequence argument is wrapped without taking over the caller's reference.
			global::Java.Lang.ICharSequence description = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_description, JniHandleOwnership.DoNotTransfer);
			__this.DescriptionFormatted = description;
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound to Java getDescription and setDescription with CharSequence; Description below
		/// exposes the same value as a plain string.
		/// </summary>
		public virtual unsafe global::Java.Lang.ICharSequence DescriptionFormatted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getDescription' and count(parameter)=0]"
			[Register ("getDescription", "()Ljava/lang/CharSequence;", "GetGetDescriptionHandler")]
			get {
				const string __id = "getDescription.()Ljava/lang/CharSequence;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned local reference passes to the wrapper with TransferLocalRef, so
					// the wrapper owns it. A Java null comes back as null, which Description
					// checks for.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setDescription' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
			[Register ("setDescription", "(Ljava/lang/CharSequence;)V", "GetSetDescription_Ljava_lang_CharSequence_Handler")]
			set {
				const string __id = "setDescription.(Ljava/lang/CharSequence;)V";
				// ToLocalJniHandle creates a local reference for the value that only this call
				// owns, so the finally deletes it.
				IntPtr native_value = CharSequence.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
					// Keeps value reachable until the Java call has finished, so it cannot be
					// collected or finalized while its handle is still in use.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// String view of DescriptionFormatted. When the value is not null, the getter calls
		/// getDescription twice: once for the check and once for ToString.
		/// </summary>
		public string Description {
			get { return DescriptionFormatted == null ? null : DescriptionFormatted.ToString (); }
			set {
				// A temporary Java.Lang.String carries the text across. Disposing it afterwards
				// drops only this wrapper's handle; anything the Java object kept stays valid on
				// the Java side. Assigning null passes null straight to setDescription.
				var tmp = value == null ? null : new global::Java.Lang.String (value);
				DescriptionFormatted = tmp;
				if (tmp != null) tmp.Dispose ();
			}
		}

		static Delegate cb_getDescriptionString;
#pragma warning disable 0169
		static Delegate GetGetDescriptionStringHandler ()
		{
			if (cb_getDescriptionString == null)
				cb_getDescriptionString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDescriptionString);
			return cb_getDescriptionString;
		}

		static IntPtr n_GetDescriptionString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DescriptionString has only a getter, so this is its only callback; the result goes
			// back to Java as a new jstring.
			return JNIEnv.NewString (__this.DescriptionString);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads getDescriptionString, a String-typed accessor separate from getDescription;
		/// GetString releases the local reference through TransferLocalRef.
		/// </summary>
		public virtual unsafe string DescriptionString {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getDescriptionString' and count(parameter)=0]"
			[Register ("getDescriptionString", "()Ljava/lang/String;", "GetGetDescriptionStringHandler")]
			get {
				const string __id = "getDescriptionString.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getImageDrawable;
#pragma warning disable 0169
		static Delegate GetGetImageDrawableHandler ()
		{
			if (cb_getImageDrawable == null)
				cb_getImageDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetImageDrawable);
			return cb_getImageDrawable;
		}

		/// <summary>
		/// Mirrors n_GetBgColor for the image drawable value.
		/// </summary>
		static int n_GetImageDrawable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ImageDrawable;
		}
#pragma warning restore 0169

		static Delegate cb_setImageDrawable_I;
#pragma warning disable 0169
		static Delegate GetSetImageDrawable_IHandler ()
		{
			if (cb_setImageDrawable_I == null)
				cb_setImageDrawable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetImageDrawable_I);
			return cb_setImageDrawable_I;
		}

		static void n_SetImageDrawable_I (IntPtr jnienv, IntPtr native__this, int imageDrawable)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ImageDrawable = imageDrawable;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int pattern as BgColor. The value passes to and from getImageDrawable and
		/// setImageDrawable as a raw int, with no resource lookup on the managed side.
		/// </summary>
		public virtual unsafe int ImageDrawable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getImageDrawable' and count(parameter)=0]"
			[Register ("getImageDrawable", "()I", "GetGetImageDrawableHandler")]
			get {
				const string __id = "getImageDrawable.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setImageDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setImageDrawable", "(I)V", "GetSetImageDrawable_IHandler")]
			set {
				const string __id = "setImageDrawable.(I)V";
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
				}
			}
		}

		static Delegate cb_getTitle;
#pragma warning disable 0169
		static Delegate GetGetTitleHandler ()
		{
			if (cb_getTitle == null)
				cb_getTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTitle);
			return cb_getTitle;
		}

		static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// As with the description, ToLocalJniHandle returns a local reference for the title
			// text.
			return CharSequence.ToLocalJniHandle (__this.TitleFormatted);
		}
#pragma warning restore 0169

		static Delegate cb_setTitle_Ljava_lang_CharSequence_;
#pragma warning disable 0169
		static Delegate GetSetTitle_Ljava_lang_CharSequence_Handler ()
		{
			if (cb_setTitle_Ljava_lang_CharSequence_ == null)
				cb_setTitle_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitle_Ljava_lang_CharSequence_);
			return cb_setTitle_Ljava_lang_CharSequence_;
		}

		static void n_SetTitle_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_title)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The title argument is wrapped with DoNotTransfer, because the reference belongs to
			// the calling Java frame.
			global::Java.Lang.ICharSequence title = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_title, JniHandleOwnership.DoNotTransfer);
			__this.TitleFormatted = title;
		}
#pragma warning restore 0169

		/// <summary>
		/// Mirror of DescriptionFormatted for getTitle and setTitle. The same ownership rules
		/// apply: TransferLocalRef on read, and a deleted local reference plus KeepAlive on write.
		/// </summary>
		public virtual unsafe global::Java.Lang.ICharSequence TitleFormatted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getTitle' and count(parameter)=0]"
			[Register ("getTitle", "()Ljava/lang/CharSequence;", "GetGetTitleHandler")]
			get {
				const string __id = "getTitle.()Ljava/lang/CharSequence;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setTitle' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
			[Register ("setTitle", "(Ljava/lang/CharSequence;)V", "GetSetTitle_Ljava_lang_CharSequence_Handler")]
			set {
				const string __id = "setTitle.(Ljava/lang/CharSequence;)V";
				IntPtr native_value = CharSequence.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
					// Without KeepAlive, value could be collected during the Java call while
					// native_value still refers to its Java object.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// String view of TitleFormatted. For example, assigning a string wraps it in a
		/// Java.Lang.String, calls setTitle with it, and then disposes the wrapper. Reading returns
		/// null when getTitle returns null.
		/// </summary>
		public string Title {
			get { return TitleFormatted == null ? null : TitleFormatted.ToString (); }
			set {
				var tmp = value == null ? null : new global::Java.Lang.String (value);
				TitleFormatted = tmp;
				if (tmp != null) tmp.Dispose ();
			}
		}

		static Delegate cb_getTitleColor;
#pragma warning disable 0169
		static Delegate GetGetTitleColorHandler ()
		{
			if (cb_getTitleColor == null)
				cb_getTitleColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTitleColor);
			return cb_getTitleColor;
		}

		static int n_GetTitleColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Mirrors n_GetBgColor for the title color.
			return __this.TitleColor;
		}
#pragma warning restore 0169

		static Delegate cb_setTitleColor_I;
#pragma warning disable 0169
		static Delegate GetSetTitleColor_IHandler ()
		{
			if (cb_setTitleColor_I == null)
				cb_setTitleColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleColor_I);
			return cb_setTitleColor_I;
		}

		static void n_SetTitleColor_I (IntPtr jnienv, IntPtr native__this, int titleColor)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TitleColor = titleColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int pattern as BgColor, bound to getTitleColor and setTitleColor.
		/// </summary>
		public virtual unsafe int TitleColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getTitleColor' and count(parameter)=0]"
			[Register ("getTitleColor", "()I", "GetGetTitleColorHandler")]
			get {
				const string __id = "getTitleColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setTitleColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTitleColor", "(I)V", "GetSetTitleColor_IHandler")]
			set {
				const string __id = "setTitleColor.(I)V";
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
				}
			}
		}

		static Delegate cb_getTitleString;
#pragma warning disable 0169
		static Delegate GetGetTitleStringHandler ()
		{
			if (cb_getTitleString == null)
				cb_getTitleString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTitleString);
			return cb_getTitleString;
		}

		static IntPtr n_GetTitleString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// TitleString has only a getter; the managed result is converted to a new jstring for
			// Java.
			return JNIEnv.NewString (__this.TitleString);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads getTitleString, a String-typed accessor separate from getTitle and its
		/// CharSequence form.
		/// </summary>
		public virtual unsafe string TitleString {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getTitleString' and count(parameter)=0]"
			[Register ("getTitleString", "()Ljava/lang/String;", "GetGetTitleStringHandler")]
			get {
				const string __id = "getTitleString.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getTitleTypeface;
#pragma warning disable 0169
		static Delegate GetGetTitleTypefaceHandler ()
		{
			if (cb_getTitleTypeface == null)
				cb_getTitleTypeface = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTitleTypeface);
			return cb_getTitleTypeface;
		}

		static IntPtr n_GetTitleTypeface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the typeface string to Java as a newly created jstring, as for DescTypeface.
			return JNIEnv.NewString (__this.TitleTypeface);
		}
#pragma warning restore 0169

		static Delegate cb_setTitleTypeface_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTitleTypeface_Ljava_lang_String_Handler ()
		{
			if (cb_setTitleTypeface_Ljava_lang_String_ == null)
				cb_setTitleTypeface_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleTypeface_Ljava_lang_String_);
			return cb_setTitleTypeface_Ljava_lang_String_;
		}

		static void n_SetTitleTypeface_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_titleTypeface)
		{
			global::Com.Github.Zalrolia.Appintro.Model.SliderPage __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.Model.SliderPage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The typeface handle remains Java's; only its characters are read into a managed
			// string.
			string titleTypeface = JNIEnv.GetString (native_titleTypeface, JniHandleOwnership.DoNotTransfer);
			__this.TitleTypeface = titleTypeface;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same string pattern as DescTypeface, bound to getTitleTypeface and setTitleTypeface.
		/// </summary>
		public virtual unsafe string TitleTypeface {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='getTitleTypeface' and count(parameter)=0]"
			[Register ("getTitleTypeface", "()Ljava/lang/String;", "GetGetTitleTypefaceHandler")]
			get {
				const string __id = "getTitleTypeface.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro.model']/class[@name='SliderPage']/method[@name='setTitleTypeface' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTitleTypeface", "(Ljava/lang/String;)V", "GetSetTitleTypeface_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTitleTypeface.(Ljava/lang/String;)V";
				// The new local reference is deleted in the finally, so the cleanup also runs if
				// setTitleTypeface throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __w = stackalloc JniArgumentValue [1];
					__w [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
