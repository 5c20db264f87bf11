/*
 * Lets managed code and Java share an object that reports a default background color and accepts a
 * new one. The interface is what managed types implement. Its Register attributes give each
 * member's Java name and JNI signature, and point to handler methods on
 * ISlideBackgroundColorHolderInvoker. The invoker has two roles: it wraps a Java object that
 * implements the interface so managed calls reach Java through _members, and its static n_ methods
 * carry calls from Java back to a managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Github.Zalrolia.Appintro
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideBackgroundColorHolder']"
	[Register ("com/github/zalrolia/appintro/ISlideBackgroundColorHolder", "", "Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolderInvoker")]
	public interface ISlideBackgroundColorHolder : IJavaObject
	{
		/// <summary>
		/// Read-only on the managed side: it is bound to getDefaultBackgroundColor with signature
		/// ()I, so only a getter exists.
		/// </summary>
		int DefaultBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideBackgroundColorHolder']/method[@name='getDefaultBackgroundColor' and count(parameter)=0]"
			[Register ("getDefaultBackgroundColor", "()I", "GetGetDefaultBackgroundColorHandler:Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolderInvoker, XamarinAppIntro")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideBackgroundColorHolder']/method[@name='setBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBackgroundColor", "(I)V", "GetSetBackgroundColor_IHandler:Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolderInvoker, XamarinAppIntro")]
		void SetBackgroundColor (int p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideBackgroundColorHolder']"
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/ISlideBackgroundColorHolder", DoNotGenerateAcw=true)]
	internal class ISlideBackgroundColorHolderInvoker : global::Java.Lang.Object, ISlideBackgroundColorHolder {
		/// <summary>
		/// Shared by every invoker instance; it resolves and caches the Java method ids looked up
		/// by the __id strings below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/ISlideBackgroundColorHolder", typeof (ISlideBackgroundColorHolderInvoker));
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/github/zalrolia/appintro/ISlideBackgroundColorHolder");
		/// <summary>
		/// Global reference to the runtime class of this particular Java object, set in the
		/// constructor and reported as ThresholdClass.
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

		internal ISlideBackgroundColorHolderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
			// GetObjectClass gives a local reference that stops being valid when the current JNI
			// frame ends. It is therefore promoted to a global reference, and the local one is
			// deleted at once so the local reference table does not grow.
			var lref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (lref);
			JNIEnv.DeleteLocalRef (lref);
		}

		static Delegate cb_getDefaultBackgroundColor;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for n_GetDefaultBackgroundColor on the first request and returns the
		/// cached one afterwards; the Register attribute on the interface getter names this method.
		/// </summary>
		static Delegate GetGetDefaultBackgroundColorHandler ()
		{
			if (cb_getDefaultBackgroundColor == null)
				cb_getDefaultBackgroundColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDefaultBackgroundColor);
			return cb_getDefaultBackgroundColor;
		}

		static int n_GetDefaultBackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			// native__this belongs to the calling Java frame, so the managed object is fetched
			// with DoNotTransfer and the call goes through the interface to the implementing
			// class.
			global::Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolder __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DefaultBackgroundColor;
		}
#pragma warning restore 0169

		static Delegate cb_setBackgroundColor_I;
#pragma warning disable 0169
		static Delegate GetSetBackgroundColor_IHandler ()
		{
			if (cb_setBackgroundColor_I == null)
				cb_setBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBackgroundColor_I);
			return cb_setBackgroundColor_I;
		}

		static void n_SetBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolder __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideBackgroundColorHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBackgroundColor (p0);
		}
#pragma warning restore 0169

		public int DefaultBackgroundColor {
			get {
				const string __id = "getDefaultBackgroundColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		public unsafe void SetBackgroundColor (int p0)
		{
			const string __id = "setBackgroundColor.(I)V";
			try {
				// One stack slot holds the single int required by (I)V; it is released
				// automatically when the method returns.
				JniArgumentValue* __w = stackalloc JniArgumentValue [1];
				__w [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __w);
			} finally {
			}
		}

	}
}
