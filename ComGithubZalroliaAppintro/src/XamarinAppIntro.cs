/*
 * Binds two Java slide interfaces to .NET through JNI, in both directions. Each invoker wraps a
 * Java object handle: its constructor checks the handle's type and keeps a global reference to the
 * object's runtime class, and each interface member looks up its JNI method ID on first use and
 * then calls into Java. The static n_ methods handle the other direction: each receives a Java
 * object, finds its managed peer and forwards the call, and the Get...Handler methods wrap each n_
 * method in a delegate once and cache it. The implementor class is a Java-visible object that
 * turns the two selection callbacks into .NET EventHandler calls with a stored sender.
 */
using Android.Runtime;
using System;
using Java.Lang;

namespace Com.Github.Zalrolia.Appintro {
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/ISlidePolicy", DoNotGenerateAcw=true)]
	internal class ISlidePolicyInvoker : global::Java.Lang.Object, global::Com.Github.Zalrolia.Appintro.ISlidePolicy {

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class, owned by this instance; it
		/// is used for method ID lookups and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new ISlidePolicy GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlidePolicy> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object does not implement the
		/// interface throws InvalidCastException before any peer is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.github.zalrolia.appintro.ISlidePolicy"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes only a non-zero reference and then zeroes the field, so a second Dispose
			// does not delete the same global reference again.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISlidePolicyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference, which is valid only in the current JNI
			// frame. Promoting it to a global reference keeps it usable on later calls, and the
			// local one is then freed so it does not fill the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_isPolicyRespected;
#pragma warning disable 0169
		/// <summary>
		/// The null check means the delegate is created on the first call, and every later call
		/// returns the cached one.
		/// </summary>
		static Delegate GetIsPolicyRespectedHandler ()
		{
			if (cb_isPolicyRespected == null)
				cb_isPolicyRespected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPolicyRespected);
			return cb_isPolicyRespected;
		}

		static bool n_IsPolicyRespected (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the incoming handle with the Java caller, so the
			// peer lookup neither takes it over nor deletes it.
			global::Com.Github.Zalrolia.Appintro.ISlidePolicy __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlidePolicy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPolicyRespected;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the method ID; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_isPolicyRespected;
		public unsafe bool IsPolicyRespected {
			get {
				if (id_isPolicyRespected == IntPtr.Zero)
					id_isPolicyRespected = JNIEnv.GetMethodID (class_ref, "isPolicyRespected", "()Z");
				// The call goes to the wrapped Java object's handle, so Java's virtual dispatch
				// reaches the real implementation.
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isPolicyRespected);
			}
		}

		static Delegate cb_onUserIllegallyRequestedNextPage;
#pragma warning disable 0169
		static Delegate GetOnUserIllegallyRequestedNextPageHandler ()
		{
			if (cb_onUserIllegallyRequestedNextPage == null)
				cb_onUserIllegallyRequestedNextPage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnUserIllegallyRequestedNextPage);
			return cb_onUserIllegallyRequestedNextPage;
		}

		static void n_OnUserIllegallyRequestedNextPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlidePolicy __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlidePolicy> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnUserIllegallyRequestedNextPage ();
		}
#pragma warning restore 0169

		IntPtr id_onUserIllegallyRequestedNextPage;
		public unsafe void OnUserIllegallyRequestedNextPage ()
		{
			if (id_onUserIllegallyRequestedNextPage == IntPtr.Zero)
				id_onUserIllegallyRequestedNextPage = JNIEnv.GetMethodID (class_ref, "onUserIllegallyRequestedNextPage", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onUserIllegallyRequestedNextPage);
		}

		/// <summary>
		/// The class of the interface itself, taken from _members; Validate tests handles against
		/// it. It differs from class_ref, which is the object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Gives the base class the concrete class cached in the constructor.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return this.class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Shared for the whole type and ties the JNI interface name to this invoker;
		/// java_class_ref, JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/github/zalrolia/appintro/ISlidePolicy", typeof (ISlidePolicyInvoker));
	}

	/// <summary>
	/// Same pattern as the policy invoker, here with two void callbacks, each keeping its own
	/// cached delegate and method ID.
	/// </summary>
	[global::Android.Runtime.Register ("com/github/zalrolia/appintro/ISlideSelectionListener", DoNotGenerateAcw=true)]
	internal class ISlideSelectionListenerInvoker : global::Java.Lang.Object, global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener {

		IntPtr class_ref;

		public static new ISlideSelectionListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.github.zalrolia.appintro.ISlideSelectionListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate again runs before the base constructor, then the object's class is kept as a
		/// global reference.
		/// </summary>
		public ISlideSelectionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onSlideDeselected;
#pragma warning disable 0169
		static Delegate GetOnSlideDeselectedHandler ()
		{
			if (cb_onSlideDeselected == null)
				cb_onSlideDeselected = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSlideDeselected);
			return cb_onSlideDeselected;
		}

		static void n_OnSlideDeselected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSlideDeselected ();
		}
#pragma warning restore 0169

		IntPtr id_onSlideDeselected;
		public unsafe void OnSlideDeselected ()
		{
			if (id_onSlideDeselected == IntPtr.Zero)
				id_onSlideDeselected = JNIEnv.GetMethodID (class_ref, "onSlideDeselected", "()V");
			// The cached ID belongs to the concrete class in class_ref and is reused for every
			// call on this instance.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSlideDeselected);
		}

		static Delegate cb_onSlideSelected;
#pragma warning disable 0169
		static Delegate GetOnSlideSelectedHandler ()
		{
			if (cb_onSlideSelected == null)
				cb_onSlideSelected = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSlideSelected);
			return cb_onSlideSelected;
		}

		static void n_OnSlideSelected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSlideSelected ();
		}
#pragma warning restore 0169

		IntPtr id_onSlideSelected;
		public unsafe void OnSlideSelected ()
		{
			if (id_onSlideSelected == IntPtr.Zero)
				id_onSlideSelected = JNIEnv.GetMethodID (class_ref, "onSlideSelected", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onSlideSelected);
		}

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return this.class_ref;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/github/zalrolia/appintro/ISlideSelectionListener", typeof (ISlideSelectionListenerInvoker));
	}

	/// <summary>
	/// Registered under its own Java name so that Java code can hold it as an
	/// ISlideSelectionListener and call back into managed code.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/github/zalrolia/appintro/ISlideSelectionListenerImplementor")]
	internal sealed class ISlideSelectionListenerImplementor : global::Java.Lang.Object, global::Com.Github.Zalrolia.Appintro.ISlideSelectionListener {

		/// <summary>
		/// Passed as the sender argument to every handler call.
		/// </summary>
		object sender;

		/// <summary>
		/// Public multicast delegate fields; a null field means nobody is listening for that
		/// callback.
		/// </summary>
		public global::System.EventHandler OnSlideDeselectedHandler;
		public global::System.EventHandler OnSlideSelectedHandler;


		/// <summary>
		/// StartCreateInstance creates the Java object and hands its local reference to the base
		/// class, which takes ownership of it. FinishCreateInstance then runs the Java no-argument
		/// constructor once the managed peer is bound.
		/// </summary>
		public ISlideSelectionListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/github/zalrolia/appintro/ISlideSelectionListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}


		public void OnSlideDeselected ()
		{
			// The handler is copied into a local first, so a subscriber removed between the null
			// check and the call cannot cause a null invocation.
			var __h = OnSlideDeselectedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public void OnSlideSelected ()
		{
			var __h = OnSlideSelectedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when both handler fields are null, meaning no callback has any subscriber
		/// left.
		/// </summary>
		internal static bool __IsEmpty (ISlideSelectionListenerImplementor value)
		{
			return value.OnSlideDeselectedHandler == null && value.OnSlideSelectedHandler == null;
		}
	}
}
