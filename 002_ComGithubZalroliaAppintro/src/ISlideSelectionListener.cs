using System;
using Android.Runtime;

namespace Com.Github.Zalrolia.Appintro
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']"
	[Register ("com/github/zalrolia/appintro/ISlideSelectionListener", "", "Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker")]
	public interface ISlideSelectionListener : IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']/method[@name='onSlideDeselected' and count(parameter)=0]"
		[Register ("onSlideDeselected", "()V", "GetOnSlideDeselectedHandler:Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker, XamarinAppIntro")]
		void OnSlideDeselected ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']/method[@name='onSlideSelected' and count(parameter)=0]"
		[Register ("onSlideSelected", "()V", "GetOnSlideSelectedHandler:Com.Github.Zalrolia.Appintro.ISlideSelectionListenerInvoker, XamarinAppIntro")]
		void OnSlideSelected ();

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.github.zalrolia.appintro']/interface[@name='ISlideSelectionListener']"
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/ISlideSelectionListener", DoNotGenerateAcw=true)]
	internal class ISlideSelectionListenerInvoker : global::Java.Lang.Object, ISlideSelectionListener {
		/// <summary>
		/// This invoker wraps a Java ISlideSelectionListener that has no managed peer, so managed
		/// code can raise both callbacks on it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/ISlideSelectionListener", typeof (ISlideSelectionListenerInvoker));
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/github/zalrolia/appintro/ISlideSelectionListener");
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
		/// The runtime class of the wrapped listener is kept as a global reference for dispatch,
		/// and the local reference is released immediately.
		/// </summary>
		internal ISlideSelectionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
			var lref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (lref);
			JNIEnv.DeleteLocalRef (lref);
		}

		static Delegate cb_onSlideDeselected;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on OnSlideDeselected, together with the
		/// invoker type and assembly, so this name must not change.
		/// </summary>
		static Delegate GetOnSlideDeselectedHandler ()
		{
			if (cb_onSlideDeselected == null)
				cb_onSlideDeselected = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSlideDeselected);
			return cb_onSlideDeselected;
		}

		/// <summary>
		/// Runs when Java calls onSlideDeselected on a managed listener. The reference stays owned
		/// by the caller.
		/// </summary>
		static void n_OnSlideDeselected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSlideDeselected ();
		}
#pragma warning restore 0169

		static Delegate cb_onSlideSelected;
#pragma warning disable 0169
		static Delegate GetOnSlideSelectedHandler ()
		{
			if (cb_onSlideSelected == null)
				cb_onSlideSelected = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSlideSelected);
			return cb_onSlideSelected;
		}

		/// <summary>
		/// The counterpart for onSlideSelected, with the same ownership rule.
		/// </summary>
		static void n_OnSlideSelected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSlideSelected ();
		}
#pragma warning restore 0169

		/// <summary>
		/// A virtual call with no arguments, so the listener's own implementation runs.
		/// </summary>
		public unsafe void OnSlideDeselected ()
		{
			const string __id = "onSlideDeselected.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		public unsafe void OnSlideSelected ()
		{
			const string __id = "onSlideSelected.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
