using System;
using Android.Runtime;

namespace Com.Github.Zalrolia.Appintro
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']"
	[Register ("com/github/zalrolia/appintro/ISlidePolicy", "", "Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker")]
	public interface ISlidePolicy : IJavaObject
	{
		/// <summary>
		/// Exposed to Java as isPolicyRespected with signature ()Z, where Z is the JNI code for
		/// boolean.
		/// </summary>
		bool IsPolicyRespected {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']/method[@name='isPolicyRespected' and count(parameter)=0]"
			[Register ("isPolicyRespected", "()Z", "GetIsPolicyRespectedHandler:Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker, XamarinAppIntro")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']/method[@name='onUserIllegallyRequestedNextPage' and count(parameter)=0]"
		[Register ("onUserIllegallyRequestedNextPage", "()V", "GetOnUserIllegallyRequestedNextPageHandler:Com.Github.Zalrolia.Appintro.ISlidePolicyInvoker, XamarinAppIntro")]
		void OnUserIllegallyRequestedNextPage ();

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlidePolicy']"
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/ISlidePolicy", DoNotGenerateAcw=true)]
	internal class ISlidePolicyInvoker : global::Java.Lang.Object, ISlidePolicy {
		/// <summary>
		/// This invoker wraps a Java ISlidePolicy that has no managed peer, so managed code can
		/// query it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/ISlidePolicy", typeof (ISlidePolicyInvoker));
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/github/zalrolia/appintro/ISlidePolicy");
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
		/// The class reference follows the same rule as in ISlideBackgroundColorHolderInvoker: the
		/// concrete runtime class is held globally and its local reference is deleted at once.
		/// </summary>
		internal ISlidePolicyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
			var lref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (lref);
			JNIEnv.DeleteLocalRef (lref);
		}

		static Delegate cb_isPolicyRespected;
#pragma warning disable 0169
		/// <summary>
		/// The attribute on IsPolicyRespected finds this factory by name, together with the invoker
		/// type and assembly. Renaming any of them breaks the lookup.
		/// </summary>
		static Delegate GetIsPolicyRespectedHandler ()
		{
			if (cb_isPolicyRespected == null)
				cb_isPolicyRespected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPolicyRespected);
			return cb_isPolicyRespected;
		}

		/// <summary>
		/// Called from Java on a managed implementation. The bool goes back as a Java boolean
		/// ("Z").
		/// </summary>
		static bool n_IsPolicyRespected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlidePolicy __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlidePolicy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPolicyRespected;
		}
#pragma warning restore 0169

		static Delegate cb_onUserIllegallyRequestedNextPage;
#pragma warning disable 0169
		static Delegate GetOnUserIllegallyRequestedNextPageHandler ()
		{
			if (cb_onUserIllegallyRequestedNextPage == null)
				cb_onUserIllegallyRequestedNextPage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnUserIllegallyRequestedNextPage);
			return cb_onUserIllegallyRequestedNextPage;
		}

		/// <summary>
		/// A void callback with no arguments that is forwarded straight to the managed
		/// implementation.
		/// </summary>
		static void n_OnUserIllegallyRequestedNextPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlidePolicy __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlidePolicy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnUserIllegallyRequestedNextPage ();
		}
#pragma warning restore 0169

		public bool IsPolicyRespected {
			get {
				const string __id = "isPolicyRespected.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// No arguments, so null is passed in place of an argument array.
		/// </summary>
		public unsafe void OnUserIllegallyRequestedNextPage ()
		{
			const string __id = "onUserIllegallyRequestedNextPage.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
