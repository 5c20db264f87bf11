/*
 * Exposes a Java activity base class, a subclass of AppCompatActivity, to C# so that a managed
 * activity can inherit from it and override its members. Calls run both ways. Managed properties
 * and methods pass a "name.signature" key to the shared _members table, which resolves it to a JNI
 * method or field ID. Java calls into a managed subclass through the static n_ methods: each
 * Get...Handler returns one of them, wrapped once and cached in its cb_ field, and it converts raw
 * handles back to managed peers before calling the virtual managed member. The nested listener
 * class repeats this pattern for page-change events.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;

using Java.Lang;
using Java.Interop;

using V4App = Android.Support.V4.App;

namespace Com.Github.Zalrolia.Appintro
{
	//Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']"
	[global::Android.Runtime.Register("com/github/zalrolia/appintro/AppIntroBase", DoNotGenerateAcw=true)]
	public abstract class AppIntroBase : global::Android.Support.V7.App.AppCompatActivity, global::Com.Github.Zalrolia.Appintro.AppIntroViewPager.IOnNextPageRequestedListener
	{
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='DEFAULT_COLOR']"
		[Register ("DEFAULT_COLOR")]
		public const int DefaultColor = 1;

		/// <summary>
		/// Cached wrapper for the Java-to-managed getter callback. It stays null until the runtime
		/// first asks for the handler, then holds the same delegate for later requests.
		/// </summary>
		static Delegate cb_getBackButtonVisibilityWithDone;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method through the third argument of the getter's Register
		/// attribute and calls it when it binds a managed subclass that overrides the property. The
		/// method name and that attribute string must stay identical, or the override is never
		/// wired up.
		/// </summary>
		static Delegate GetGetBackButtonVisibilityWithDoneHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetBackButtonVisibilityWithDone so that it
			// can be entered from a Java call. Building it only when the field is null means every
			// later request returns the same wrapper.
			if (cb_getBackButtonVisibilityWithDone == null)
				cb_getBackButtonVisibilityWithDone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetBackButtonVisibilityWithDone);
			return cb_getBackButtonVisibilityWithDone;
		}

		/// <summary>
		/// Runs when Java calls getBackButtonVisibilityWithDone on an object whose managed type is
		/// bound here. native__this belongs to the JNI call frame, so DoNotTransfer borrows it.
		/// Taking ownership would free a reference the Java caller still holds.
		/// </summary>
		static bool n_GetBackButtonVisibilityWithDone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property lets a C# override answer. Without an override, the
			// base getter calls the Java method itself.
			return __this.BackButtonVisibilityWithDone;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setter callback. The _Z suffix follows the JNI signature (Z)V: one boolean
		/// argument and no return value.
		/// </summary>
		static Delegate cb_setBackButtonVisibilityWithDone_Z;
#pragma warning disable 0169
		/// <summary>
		/// Named in the setter's Register attribute. The runtime uses it in the same way as the
		/// getter's handler, so the two names must match.
		/// </summary>
		static Delegate GetSetBackButtonVisibilityWithDone_ZHandler ()
		{
			if (cb_setBackButtonVisibilityWithDone_Z == null)
				cb_setBackButtonVisibilityWithDone_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetBackButtonVisibilityWithDone_Z);
			return cb_setBackButtonVisibilityWithDone_Z;
		}

		/// <summary>
		/// The JNI boolean arrives already converted to a C# bool, so only the receiver needs
		/// looking up.
		/// </summary>
		static void n_SetBackButtonVisibilityWithDone_Z (IntPtr jnienv, IntPtr native__this, bool show)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning the virtual property routes the value through any managed override of the
			// setter before, or instead of, the Java implementation.
			__this.BackButtonVisibilityWithDone = show;
		}
#pragma warning restore 0169

		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='backButton']"
		[Register ("backButton")]
		protected global::Android.Views.View BackButton {
			get {
				 // GetObjectValue reads the Java field backButton and returns a new local
				 // reference. TransferLocalRef hands that reference to GetObject, which releases
				 // it, so repeated reads do not pile up local references. A null field yields a
				 // null View.
				 global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceFields.GetObjectValue ("backButton.Landroid/view/View;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  // ToLocalJniHandle makes a local reference from the View's handle so that
				  // SetValue has a JNI reference to store; a null View gives a zero handle.
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("backButton.Landroid/view/View;", this, new JniObjectReference (local_value));
				} finally {
					// Only the temporary local reference is deleted. The Java field keeps its own
					// reference to the object, and the delete runs even if SetValue throws.
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='baseProgressButtonEnabled']"
		[Register ("baseProgressButtonEnabled")]
		protected bool BaseProgressButtonEnabled {
			get {
				// A boolean field is read by value, so there is no reference to release.
				bool __ret = _members.InstanceFields.GetBooleanValue ("baseProgressButtonEnabled.Z", this);
				return __ret;
			}
			set {
				// The finally block is empty because storing a primitive creates no JNI reference
				// that would need freeing.
				try {
					_members.InstanceFields.SetValue ("baseProgressButtonEnabled.Z", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed callback of isPagerIndicatorEnabled. The property is
		/// read-only, so there is no setter counterpart.
		/// </summary>
		static Delegate cb_isPagerIndicatorEnabled;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this handler through the Register attribute on the
		/// IsPagerIndicatorEnabled getter.
		/// </summary>
		static Delegate GetIsPagerIndicatorEnabledHandler ()
		{
			if (cb_isPagerIndicatorEnabled == null)
				cb_isPagerIndicatorEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPagerIndicatorEnabled);
			return cb_isPagerIndicatorEnabled;
		}

		/// <summary>
		/// Dispatches to the virtual property, so a subclass override decides what Java receives.
		/// </summary>
		static bool n_IsPagerIndicatorEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPagerIndicatorEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the isRtl callback, which reaches the protected IsRtl property.
		/// </summary>
		static Delegate cb_isRtl;
#pragma warning disable 0169
		static Delegate GetIsRtlHandler ()
		{
			if (cb_isRtl == null)
				cb_isRtl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRtl);
			return cb_isRtl;
		}

		/// <summary>
		/// The receiver handle is borrowed for the call only. The boolean result goes straight back
		/// to the Java caller.
		/// </summary>
		static bool n_IsRtl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsRtl;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the isSkipButtonEnabled callback.
		/// </summary>
		static Delegate cb_isSkipButtonEnabled;
#pragma warning disable 0169
		static Delegate GetIsSkipButtonEnabledHandler ()
		{
			if (cb_isSkipButtonEnabled == null)
				cb_isSkipButtonEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSkipButtonEnabled);
			return cb_isSkipButtonEnabled;
		}

		/// <summary>
		/// Returns the managed property, so an override of IsSkipButtonEnabled changes what Java
		/// code in the base class sees.
		/// </summary>
		static bool n_IsSkipButtonEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSkipButtonEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the getLayoutId callback. The managed LayoutId property is abstract, so this
		/// path is how Java gets the layout from a concrete subclass.
		/// </summary>
		static Delegate cb_getLayoutId;
#pragma warning disable 0169
		static Delegate GetGetLayoutIdHandler ()
		{
			if (cb_getLayoutId == null)
				cb_getLayoutId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLayoutId);
			return cb_getLayoutId;
		}

		/// <summary>
		/// There is no base body to fall back to: each managed subclass must supply LayoutId, and
		/// this returns whatever that subclass gives.
		/// </summary>
		static int n_GetLayoutId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LayoutId;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the getPager callback, whose result is an object and not a primitive.
		/// </summary>
		static Delegate cb_getPager;
#pragma warning disable 0169
		static Delegate GetGetPagerHandler ()
		{
			if (cb_getPager == null)
				cb_getPager = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPager);
			return cb_getPager;
		}

		/// <summary>
		/// An object result has to go back to Java as a JNI reference and not as a managed object.
		/// </summary>
		static IntPtr n_GetPager (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference to the pager's Java object, which JNI
			// frees when the native call returns. A null pager is returned as a zero handle, which
			// Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.Pager);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the isProgressButtonEnabled callback. The managed name drops the "is" prefix
		/// and becomes the ProgressButtonEnabled property.
		/// </summary>
		static Delegate cb_isProgressButtonEnabled;
#pragma warning disable 0169
		static Delegate GetIsProgressButtonEnabledHandler ()
		{
			if (cb_isProgressButtonEnabled == null)
				cb_isProgressButtonEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsProgressButtonEnabled);
			return cb_isProgressButtonEnabled;
		}

		/// <summary>
		/// Reads the virtual ProgressButtonEnabled getter so that an override is honoured.
		/// </summary>
		static bool n_IsProgressButtonEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ProgressButtonEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the matching setter callback, setProgressButtonEnabled with signature (Z)V.
		/// </summary>
		static Delegate cb_setProgressButtonEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetProgressButtonEnabled_ZHandler ()
		{
			if (cb_setProgressButtonEnabled_Z == null)
				cb_setProgressButtonEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetProgressButtonEnabled_Z);
			return cb_setProgressButtonEnabled_Z;
		}

		static void n_SetProgressButtonEnabled_Z (IntPtr jnienv, IntPtr native__this, bool progressButtonEnabled)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Writes through the virtual setter, which either runs an override or forwards the
			// value to Java.
			__this.ProgressButtonEnabled = progressButtonEnabled;
		}
#pragma warning restore 0169

		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='doneButton']"
		[Register ("doneButton")]
		protected global::Android.Views.View DoneButton {
			get {
				 // Same read pattern as BackButton: the local reference from GetObjectValue is
				 // handed to GetObject and released there.
				 global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceFields.GetObjectValue ("doneButton.Landroid/view/View;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  // A temporary local reference is created for the call and deleted in the finally
				  // below, whatever SetValue does.
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("doneButton.Landroid/view/View;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='fragments']"
		[Register ("fragments")]
		protected global::System.Collections.IList Fragments {
			get {
				 // The Java field is a java.util.List. JavaList.FromJniHandle wraps it as a
				 // non-generic IList, so elements come back as Java objects that callers must
				 // cast.
				 global::System.Collections.IList __ret = global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("fragments.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  // JavaList.ToLocalJniHandle gives a local reference to a Java list for the
				  // managed IList. That reference is released in the finally once the field holds
				  // its own.
				  IntPtr local_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("fragments.Ljava/util/List;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='indicatorContainer']"
		[Register ("indicatorContainer")]
		protected global::Android.Widget.FrameLayout IndicatorContainer {
			get {
				 // The field's declared Java type is FrameLayout, and the field key spells out
				 // that type signature for the ID lookup.
				 global::Android.Widget.FrameLayout __ret = global::Java.Lang.Object.GetObject<global::Android.Widget.FrameLayout> (_members.InstanceFields.GetObjectValue ("indicatorContainer.Landroid/widget/FrameLayout;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("indicatorContainer.Landroid/widget/FrameLayout;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='isVibrateOn']"
		[Register ("isVibrateOn")]
		protected bool IsVibrateOn {
			get {
				// Reads the isVibrateOn field directly, without calling any Java getter.
				bool __ret = _members.InstanceFields.GetBooleanValue ("isVibrateOn.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("isVibrateOn.Z", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='isWizardMode']"
		[Register ("isWizardMode")]
		protected bool IsWizardMode {
			get {
				// Direct field access: it bypasses the WizardMode property and any override of it.
				bool __ret = _members.InstanceFields.GetBooleanValue ("isWizardMode.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("isWizardMode.Z", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the getSlides callback, which returns a Java list to the caller.
		/// </summary>
		static Delegate cb_getSlides;
#pragma warning disable 0169
		static Delegate GetGetSlidesHandler ()
		{
			if (cb_getSlides == null)
				cb_getSlides = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSlides);
			return cb_getSlides;
		}

		/// <summary>
		/// Java asks the managed subclass for its slides here. The managed list must be turned into
		/// a Java list handle before it can be returned.
		/// </summary>
		static IntPtr n_GetSlides (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList<Fragment>.ToLocalJniHandle produces a local reference to a Java list for
			// the managed IList<Fragment>; JNI releases it when the callback returns.
			return global::Android.Runtime.JavaList<global::Android.Support.V4.App.Fragment>.ToLocalJniHandle (__this.Slides);
		}
#pragma warning restore 0169

		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='mController']"
		[Register ("mController")]
		protected global::Com.Github.Zalrolia.Appintro.IIndicatorController MController {
			get {
				 // The field is typed by the Java interface IndicatorController, so the peer is
				 // requested as IIndicatorController. A null field gives null.
				 global::Com.Github.Zalrolia.Appintro.IIndicatorController __ret = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.IIndicatorController> (_members.InstanceFields.GetObjectValue ("mController.Lcom/github/zalrolia/appintro/IndicatorController;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  // Any IIndicatorController peer has a Java handle to store. A null value stores
				  // a Java null.
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mController.Lcom/github/zalrolia/appintro/IndicatorController;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='mPagerAdapter']"
		[Register ("mPagerAdapter")]
		protected global::Com.Github.Zalrolia.Appintro.PagerAdapter MPagerAdapter {
			get {
				 // The field holds this library's PagerAdapter type, and GetObject wraps it in the
				 // matching managed peer.
				 global::Com.Github.Zalrolia.Appintro.PagerAdapter __ret = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.PagerAdapter> (_members.InstanceFields.GetObjectValue ("mPagerAdapter.Lcom/github/zalrolia/appintro/PagerAdapter;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mPagerAdapter.Lcom/github/zalrolia/appintro/PagerAdapter;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='mVibrator']"
		[Register ("mVibrator")]
		protected global::Android.OS.Vibrator MVibrator {
			get {
				 // Reads mVibrator as an Android.OS.Vibrator peer. It is null when the Java field
				 // is null.
				 global::Android.OS.Vibrator __ret = global::Java.Lang.Object.GetObject<global::Android.OS.Vibrator> (_members.InstanceFields.GetObjectValue ("mVibrator.Landroid/os/Vibrator;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mVibrator.Landroid/os/Vibrator;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='nextButton']"
		[Register ("nextButton")]
		protected global::Android.Views.View NextButton {
			get {
				 // Same owned-reference read as the other View fields, here for nextButton.
				 global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceFields.GetObjectValue ("nextButton.Landroid/view/View;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("nextButton.Landroid/view/View;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='pagerIndicatorEnabled']"
		[Register ("pagerIndicatorEnabled")]
		protected bool PagerIndicatorEnabled {
			get {
				// Direct field read. It does not go through IsPagerIndicatorEnabled, so an
				// override of that property does not affect this value.
				bool __ret = _members.InstanceFields.GetBooleanValue ("pagerIndicatorEnabled.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("pagerIndicatorEnabled.Z", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='permissionsArray']"
		[Register ("permissionsArray")]
		protected global::System.Collections.IList PermissionsArray {
			get {
				 // The field signature names java.util.ArrayList and not List, so the key must
				 // carry that exact type for the field ID lookup to succeed.
				 global::System.Collections.IList __ret = global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("permissionsArray.Ljava/util/ArrayList;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  // The value passed to the Java field must be a list that fits the
				  // ArrayList-typed field.
				  IntPtr local_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("permissionsArray.Ljava/util/ArrayList;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='savedCurrentItem']"
		[Register ("savedCurrentItem")]
		protected int SavedCurrentItem {
			get {
				int __ret = _members.InstanceFields.GetInt32Value ("savedCurrentItem.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("savedCurrentItem.I", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='selectedIndicatorColor']"
		[Register ("selectedIndicatorColor")]
		protected int SelectedIndicatorColor {
			get {
				// A plain int field: the value is read and returned as stored, and nothing
				// interprets it as a colour.
				int __ret = _members.InstanceFields.GetInt32Value ("selectedIndicatorColor.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("selectedIndicatorColor.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the getWizardMode callback.
		/// </summary>
		static Delegate cb_getWizardMode;
#pragma warning disable 0169
		static Delegate GetGetWizardModeHandler ()
		{
			if (cb_getWizardMode == null)
				cb_getWizardMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetWizardMode);
			return cb_getWizardMode;
		}

		/// <summary>
		/// Returns the virtual WizardMode property, which is separate from the IsWizardMode field
		/// accessor below.
		/// </summary>
		static bool n_GetWizardMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WizardMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setWizardMode callback, signature (Z)V.
		/// </summary>
		static Delegate cb_setWizardMode_Z;
#pragma warning disable 0169
		static Delegate GetSetWizardMode_ZHandler ()
		{
			if (cb_setWizardMode_Z == null)
				cb_setWizardMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetWizardMode_Z);
			return cb_setWizardMode_Z;
		}

		static void n_SetWizardMode_Z (IntPtr jnienv, IntPtr native__this, bool wizardMode)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Sets the virtual property, so an override sees wizard-mode changes made from Java.
			__this.WizardMode = wizardMode;
		}
#pragma warning restore 0169

		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='showBackButtonWithDone']"
		[Register ("showBackButtonWithDone")]
		protected bool ShowBackButtonWithDone {
			get {
				// Boolean field read by its Java name showBackButtonWithDone. The
				// BackButtonVisibilityWithDone property reaches it only through Java methods.
				bool __ret = _members.InstanceFields.GetBooleanValue ("showBackButtonWithDone.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("showBackButtonWithDone.Z", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='skipButton']"
		[Register ("skipButton")]
		protected global::Android.Views.View SkipButton {
			get {
				 // Same owned-reference read as the other View fields, here for skipButton.
				 global::Android.Views.View __ret = global::Java.Lang.Object.GetObject<global::Android.Views.View> (_members.InstanceFields.GetObjectValue ("skipButton.Landroid/view/View;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				  IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("skipButton.Landroid/view/View;", this, new JniObjectReference (local_value));
				} finally {
					JNIEnv.DeleteLocalRef (local_value);
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='skipButtonEnabled']"
		[Register ("skipButtonEnabled")]
		protected bool SkipButtonEnabled {
			get {
				// Direct field read, separate from the IsSkipButtonEnabled property.
				bool __ret = _members.InstanceFields.GetBooleanValue ("skipButtonEnabled.Z", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("skipButtonEnabled.Z", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='slidesNumber']"
		[Register ("slidesNumber")]
		protected int SlidesNumber {
			get {
				// slidesNumber is read as a plain int from the Java object, with no range check.
				int __ret = _members.InstanceFields.GetInt32Value ("slidesNumber.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("slidesNumber.I", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='unselectedIndicatorColor']"
		[Register ("unselectedIndicatorColor")]
		protected int UnselectedIndicatorColor {
			get {
				// Integer field read, the counterpart of SelectedIndicatorColor.
				int __ret = _members.InstanceFields.GetInt32Value ("unselectedIndicatorColor.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("unselectedIndicatorColor.I", this, value);
				} finally {
				}
			}
		}
		//Metadata.xml XPath field reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/field[@name='vibrateIntensity']"
		[Register ("vibrateIntensity")]
		protected int VibrateIntensity {
			get {
				// Integer field read. The value passes unchanged in both directions.
				int __ret = _members.InstanceFields.GetInt32Value ("vibrateIntensity.I", this);
				return __ret;
			}
			set {
				try {
					_members.InstanceFields.SetValue ("vibrateIntensity.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the addSlide callback. The long suffix encodes the Fragment parameter type so
		/// this delegate cannot collide with other overloads.
		/// </summary>
		static Delegate cb_addSlide_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetAddSlide_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_addSlide_Landroid_support_v4_app_Fragment_ == null)
				cb_addSlide_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSlide_Landroid_support_v4_app_Fragment_);
			return cb_addSlide_Landroid_support_v4_app_Fragment_;
		}

		/// <summary>
		/// Both the receiver and the fragment handles are borrowed from the JNI frame, so neither
		/// is released here.
		/// </summary>
		static void n_AddSlide_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fragment)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null fragment handle becomes a null Fragment, which reaches AddSlide unchanged.
			global::Android.Support.V4.App.Fragment fragment = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_fragment, JniHandleOwnership.DoNotTransfer);
			__this.AddSlide (fragment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the askForPermissions callback. Its signature takes a String[] and an int.
		/// </summary>
		static Delegate cb_askForPermissions_arrayLjava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetAskForPermissions_arrayLjava_lang_String_IHandler ()
		{
			if (cb_askForPermissions_arrayLjava_lang_String_I == null)
				cb_askForPermissions_arrayLjava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AskForPermissions_arrayLjava_lang_String_I);
			return cb_askForPermissions_arrayLjava_lang_String_I;
		}

		/// <summary>
		/// Java passes a String[] handle. The managed override works on a copy and must see, and
		/// hand back, any edits to its elements.
		/// </summary>
		static void n_AskForPermissions_arrayLjava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_permissions, int slidesNumber)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetArray copies the Java array into a new managed string[]. A null handle
			// gives null.
			string[] permissions = (string[]) JNIEnv.GetArray (native_permissions, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.AskForPermissions (permissions, slidesNumber);
			// After the override returns, the managed elements are copied back into the Java
			// array, so element changes made in C# are visible to the Java caller. This is skipped
			// when the array is null.
			if (permissions != null)
				JNIEnv.CopyArray (permissions, native_permissions);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the init callback. It and its handler carry Obsolete to mirror the Java
		/// method's deprecation.
		/// </summary>
		static Delegate cb_init_Landroid_os_Bundle_;
#pragma warning disable 0169
		[Obsolete ("deprecated")]
		static Delegate GetInit_Landroid_os_Bundle_Handler ()
		{
			if (cb_init_Landroid_os_Bundle_ == null)
				cb_init_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Init_Landroid_os_Bundle_);
			return cb_init_Landroid_os_Bundle_;
		}

		[Obsolete ("deprecated")]
		static void n_Init_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_savedInstanceState)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// savedInstanceState can be null, for example on a first launch, and then stays null
			// here.
			global::Android.OS.Bundle savedInstanceState = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_savedInstanceState, JniHandleOwnership.DoNotTransfer);
			__this.Init (savedInstanceState);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for onCanRequestNextPage, a method with no arguments that returns a boolean.
		/// </summary>
		static Delegate cb_onCanRequestNextPage;
#pragma warning disable 0169
		static Delegate GetOnCanRequestNextPageHandler ()
		{
			if (cb_onCanRequestNextPage == null)
				cb_onCanRequestNextPage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_OnCanRequestNextPage);
			return cb_onCanRequestNextPage;
		}

		static bool n_OnCanRequestNextPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The boolean from the managed method goes straight back to Java, so an override
			// decides the answer Java gets.
			return __this.OnCanRequestNextPage ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the parameterless onDonePressed overload, marked Obsolete like the Java
		/// method.
		/// </summary>
		static Delegate cb_onDonePressed;
#pragma warning disable 0169
		[Obsolete ("deprecated")]
		static Delegate GetOnDonePressedHandler ()
		{
			if (cb_onDonePressed == null)
				cb_onDonePressed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDonePressed);
			return cb_onDonePressed;
		}

		[Obsolete ("deprecated")]
		static void n_OnDonePressed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDonePressed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Each overload needs its own cache and handler because each has its own JNI signature and
		/// callback.
		/// </summary>
		static Delegate cb_onDonePressed_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetOnDonePressed_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_onDonePressed_Landroid_support_v4_app_Fragment_ == null)
				cb_onDonePressed_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDonePressed_Landroid_support_v4_app_Fragment_);
			return cb_onDonePressed_Landroid_support_v4_app_Fragment_;
		}

		static void n_OnDonePressed_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_currentFragment)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment currentFragment = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_currentFragment, JniHandleOwnership.DoNotTransfer);
			// currentFragment may be null; it is passed through without a check.
			__this.OnDonePressed (currentFragment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the onIllegallyRequestedNextPage callback.
		/// </summary>
		static Delegate cb_onIllegallyRequestedNextPage;
#pragma warning disable 0169
		static Delegate GetOnIllegallyRequestedNextPageHandler ()
		{
			if (cb_onIllegallyRequestedNextPage == null)
				cb_onIllegallyRequestedNextPage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnIllegallyRequestedNextPage);
			return cb_onIllegallyRequestedNextPage;
		}

		static void n_OnIllegallyRequestedNextPage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the notification with no data; any reaction happens in the managed method
			// or in Java.
			__this.OnIllegallyRequestedNextPage ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the deprecated onNextPressed callback.
		/// </summary>
		static Delegate cb_onNextPressed;
#pragma warning disable 0169
		[Obsolete ("deprecated")]
		static Delegate GetOnNextPressedHandler ()
		{
			if (cb_onNextPressed == null)
				cb_onNextPressed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNextPressed);
			return cb_onNextPressed;
		}

		[Obsolete ("deprecated")]
		static void n_OnNextPressed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNextPressed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the onPageSelected callback, which reaches the protected OnPageSelected
		/// method.
		/// </summary>
		static Delegate cb_onPageSelected_I;
#pragma warning disable 0169
		static Delegate GetOnPageSelected_IHandler ()
		{
			if (cb_onPageSelected_I == null)
				cb_onPageSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageSelected_I);
			return cb_onPageSelected_I;
		}

		static void n_OnPageSelected_I (IntPtr jnienv, IntPtr native__this, int position)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// position is the int the Java caller passed; it is not checked against the number of
			// slides.
			__this.OnPageSelected (position);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the deprecated parameterless onSkipPressed callback.
		/// </summary>
		static Delegate cb_onSkipPressed;
#pragma warning disable 0169
		[Obsolete ("deprecated")]
		static Delegate GetOnSkipPressedHandler ()
		{
			if (cb_onSkipPressed == null)
				cb_onSkipPressed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSkipPressed);
			return cb_onSkipPressed;
		}

		[Obsolete ("deprecated")]
		static void n_OnSkipPressed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSkipPressed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the onSkipPressed overload that takes the current fragment.
		/// </summary>
		static Delegate cb_onSkipPressed_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetOnSkipPressed_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_onSkipPressed_Landroid_support_v4_app_Fragment_ == null)
				cb_onSkipPressed_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSkipPressed_Landroid_support_v4_app_Fragment_);
			return cb_onSkipPressed_Landroid_support_v4_app_Fragment_;
		}

		static void n_OnSkipPressed_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_currentFragment)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment currentFragment = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_currentFragment, JniHandleOwnership.DoNotTransfer);
			__this.OnSkipPressed (currentFragment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the deprecated parameterless onSlideChanged callback.
		/// </summary>
		static Delegate cb_onSlideChanged;
#pragma warning disable 0169
		[Obsolete ("deprecated")]
		static Delegate GetOnSlideChangedHandler ()
		{
			if (cb_onSlideChanged == null)
				cb_onSlideChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnSlideChanged);
			return cb_onSlideChanged;
		}

		[Obsolete ("deprecated")]
		static void n_OnSlideChanged (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnSlideChanged ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the two-fragment onSlideChanged overload. Its name encodes both Fragment
		/// parameters in order.
		/// </summary>
		static Delegate cb_onSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_;
#pragma warning disable 0169
		static Delegate GetOnSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_Handler ()
		{
			if (cb_onSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_ == null)
				cb_onSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_);
			return cb_onSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_;
		}

		static void n_OnSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldFragment, IntPtr native_newFragment)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both fragment handles are converted on their own. Either can be null, and a null
			// stays null in the managed call.
			global::Android.Support.V4.App.Fragment oldFragment = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_oldFragment, JniHandleOwnership.DoNotTransfer);
			global::Android.Support.V4.App.Fragment newFragment = global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (native_newFragment, JniHandleOwnership.DoNotTransfer);
			// Argument order follows the JNI signature: the old fragment comes first, then the new
			// one.
			__this.OnSlideChanged (oldFragment, newFragment);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setButtonState callback. Its signature takes a View and a boolean.
		/// </summary>
		static Delegate cb_setButtonState_Landroid_view_View_Z;
#pragma warning disable 0169
		static Delegate GetSetButtonState_Landroid_view_View_ZHandler ()
		{
			if (cb_setButtonState_Landroid_view_View_Z == null)
				cb_setButtonState_Landroid_view_View_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetButtonState_Landroid_view_View_Z);
			return cb_setButtonState_Landroid_view_View_Z;
		}

		static void n_SetButtonState_Landroid_view_View_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_button, bool show)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View button = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_button, JniHandleOwnership.DoNotTransfer);
			// Calls the protected virtual method, which is how Java-side button updates can reach
			// a managed override.
			__this.SetButtonState (button, show);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setColorTransitionsEnabled callback.
		/// </summary>
		static Delegate cb_setColorTransitionsEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetColorTransitionsEnabled_ZHandler ()
		{
			if (cb_setColorTransitionsEnabled_Z == null)
				cb_setColorTransitionsEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetColorTransitionsEnabled_Z);
			return cb_setColorTransitionsEnabled_Z;
		}

		static void n_SetColorTransitionsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool colorTransitionsEnabled)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetColorTransitionsEnabled (colorTransitionsEnabled);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setCustomIndicator callback, whose parameter is the IndicatorController
		/// interface.
		/// </summary>
		static Delegate cb_setCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_;
#pragma warning disable 0169
		static Delegate GetSetCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_Handler ()
		{
			if (cb_setCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_ == null)
				cb_setCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_);
			return cb_setCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_;
		}

		static void n_SetCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_controller)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java interface reference is wrapped as IIndicatorController before it is handed
			// to the managed method.
			global::Com.Github.Zalrolia.Appintro.IIndicatorController controller = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.IIndicatorController> (native_controller, JniHandleOwnership.DoNotTransfer);
			__this.SetCustomIndicator (controller);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for setCustomTransformer. The $ in the Java name ViewPager$PageTransformer becomes
		/// an underscore in this identifier.
		/// </summary>
		static Delegate cb_setCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_;
#pragma warning disable 0169
		static Delegate GetSetCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_Handler ()
		{
			if (cb_setCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_ == null)
				cb_setCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_);
			return cb_setCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_;
		}

		static void n_SetCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_transformer)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The transformer is wrapped as the support library's ViewPager.IPageTransformer
			// interface.
			global::Android.Support.V4.View.ViewPager.IPageTransformer transformer = global::Java.Lang.Object.GetObject<global::Android.Support.V4.View.ViewPager.IPageTransformer> (native_transformer, JniHandleOwnership.DoNotTransfer);
			__this.SetCustomTransformer (transformer);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for setDepthAnimation. This and the other animation setters take no arguments.
		/// </summary>
		static Delegate cb_setDepthAnimation;
#pragma warning disable 0169
		static Delegate GetSetDepthAnimationHandler ()
		{
			if (cb_setDepthAnimation == null)
				cb_setDepthAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetDepthAnimation);
			return cb_setDepthAnimation;
		}

		static void n_SetDepthAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDepthAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setFadeAnimation callback.
		/// </summary>
		static Delegate cb_setFadeAnimation;
#pragma warning disable 0169
		static Delegate GetSetFadeAnimationHandler ()
		{
			if (cb_setFadeAnimation == null)
				cb_setFadeAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetFadeAnimation);
			return cb_setFadeAnimation;
		}

		static void n_SetFadeAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFadeAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setFlowAnimation callback.
		/// </summary>
		static Delegate cb_setFlowAnimation;
#pragma warning disable 0169
		static Delegate GetSetFlowAnimationHandler ()
		{
			if (cb_setFlowAnimation == null)
				cb_setFlowAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetFlowAnimation);
			return cb_setFlowAnimation;
		}

		static void n_SetFlowAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFlowAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setGoBackLock callback.
		/// </summary>
		static Delegate cb_setGoBackLock_Z;
#pragma warning disable 0169
		static Delegate GetSetGoBackLock_ZHandler ()
		{
			if (cb_setGoBackLock_Z == null)
				cb_setGoBackLock_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetGoBackLock_Z);
			return cb_setGoBackLock_Z;
		}

		static void n_SetGoBackLock_Z (IntPtr jnienv, IntPtr native__this, bool lockEnabled)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetGoBackLock (lockEnabled);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the one-argument setImmersiveMode overload, signature (Z)V.
		/// </summary>
		static Delegate cb_setImmersiveMode_Z;
#pragma warning disable 0169
		static Delegate GetSetImmersiveMode_ZHandler ()
		{
			if (cb_setImmersiveMode_Z == null)
				cb_setImmersiveMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetImmersiveMode_Z);
			return cb_setImmersiveMode_Z;
		}

		static void n_SetImmersiveMode_Z (IntPtr jnienv, IntPtr native__this, bool isEnabled)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetImmersiveMode (isEnabled);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the two-argument setImmersiveMode overload, signature (ZZ)V. It needs its own
		/// delegate type with two bool parameters.
		/// </summary>
		static Delegate cb_setImmersiveMode_ZZ;
#pragma warning disable 0169
		static Delegate GetSetImmersiveMode_ZZHandler ()
		{
			if (cb_setImmersiveMode_ZZ == null)
				cb_setImmersiveMode_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool>) n_SetImmersiveMode_ZZ);
			return cb_setImmersiveMode_ZZ;
		}

		static void n_SetImmersiveMode_ZZ (IntPtr jnienv, IntPtr native__this, bool isEnabled, bool isSticky)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the two-parameter managed overload, keeping isEnabled and isSticky in their
			// Java order.
			__this.SetImmersiveMode (isEnabled, isSticky);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for setIndicatorColor, which takes two ints: the selected colour first, then the
		/// unselected one.
		/// </summary>
		static Delegate cb_setIndicatorColor_II;
#pragma warning disable 0169
		static Delegate GetSetIndicatorColor_IIHandler ()
		{
			if (cb_setIndicatorColor_II == null)
				cb_setIndicatorColor_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetIndicatorColor_II);
			return cb_setIndicatorColor_II;
		}

		static void n_SetIndicatorColor_II (IntPtr jnienv, IntPtr native__this, int selectedIndicatorColor, int unselectedIndicatorColor)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIndicatorColor (selectedIndicatorColor, unselectedIndicatorColor);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the int overload of setNavBarColor.
		/// </summary>
		static Delegate cb_setNavBarColor_I;
#pragma warning disable 0169
		static Delegate GetSetNavBarColor_IHandler ()
		{
			if (cb_setNavBarColor_I == null)
				cb_setNavBarColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNavBarColor_I);
			return cb_setNavBarColor_I;
		}

		static void n_SetNavBarColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetNavBarColor (color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the String overload of setNavBarColor. Its parameter arrives as an object
		/// handle and not as an int.
		/// </summary>
		static Delegate cb_setNavBarColor_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetNavBarColor_Ljava_lang_String_Handler ()
		{
			if (cb_setNavBarColor_Ljava_lang_String_ == null)
				cb_setNavBarColor_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNavBarColor_Ljava_lang_String_);
			return cb_setNavBarColor_Ljava_lang_String_;
		}

		static void n_SetNavBarColor_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_Color)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString copies the Java string into a managed string and leaves the
			// borrowed handle alone. A null handle gives a null string.
			string Color = JNIEnv.GetString (native_Color, JniHandleOwnership.DoNotTransfer);
			__this.SetNavBarColor (Color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setNextPageSwipeLock callback.
		/// </summary>
		static Delegate cb_setNextPageSwipeLock_Z;
#pragma warning disable 0169
		static Delegate GetSetNextPageSwipeLock_ZHandler ()
		{
			if (cb_setNextPageSwipeLock_Z == null)
				cb_setNextPageSwipeLock_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetNextPageSwipeLock_Z);
			return cb_setNextPageSwipeLock_Z;
		}

		static void n_SetNextPageSwipeLock_Z (IntPtr jnienv, IntPtr native__this, bool lockEnable)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetNextPageSwipeLock (lockEnable);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setOffScreenPageLimit callback.
		/// </summary>
		static Delegate cb_setOffScreenPageLimit_I;
#pragma warning disable 0169
		static Delegate GetSetOffScreenPageLimit_IHandler ()
		{
			if (cb_setOffScreenPageLimit_I == null)
				cb_setOffScreenPageLimit_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOffScreenPageLimit_I);
			return cb_setOffScreenPageLimit_I;
		}

		static void n_SetOffScreenPageLimit_I (IntPtr jnienv, IntPtr native__this, int limit)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// limit is passed on as received, with no managed check of its range.
			__this.SetOffScreenPageLimit (limit);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setProgressIndicator callback.
		/// </summary>
		static Delegate cb_setProgressIndicator;
#pragma warning disable 0169
		static Delegate GetSetProgressIndicatorHandler ()
		{
			if (cb_setProgressIndicator == null)
				cb_setProgressIndicator = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetProgressIndicator);
			return cb_setProgressIndicator;
		}

		static void n_SetProgressIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetProgressIndicator ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setScrollDurationFactor callback, which reaches a protected method.
		/// </summary>
		static Delegate cb_setScrollDurationFactor_I;
#pragma warning disable 0169
		static Delegate GetSetScrollDurationFactor_IHandler ()
		{
			if (cb_setScrollDurationFactor_I == null)
				cb_setScrollDurationFactor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetScrollDurationFactor_I);
			return cb_setScrollDurationFactor_I;
		}

		static void n_SetScrollDurationFactor_I (IntPtr jnienv, IntPtr native__this, int factor)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetScrollDurationFactor (factor);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setSlideOverAnimation callback.
		/// </summary>
		static Delegate cb_setSlideOverAnimation;
#pragma warning disable 0169
		static Delegate GetSetSlideOverAnimationHandler ()
		{
			if (cb_setSlideOverAnimation == null)
				cb_setSlideOverAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetSlideOverAnimation);
			return cb_setSlideOverAnimation;
		}

		static void n_SetSlideOverAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSlideOverAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setSwipeLock callback.
		/// </summary>
		static Delegate cb_setSwipeLock_Z;
#pragma warning disable 0169
		static Delegate GetSetSwipeLock_ZHandler ()
		{
			if (cb_setSwipeLock_Z == null)
				cb_setSwipeLock_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSwipeLock_Z);
			return cb_setSwipeLock_Z;
		}

		static void n_SetSwipeLock_Z (IntPtr jnienv, IntPtr native__this, bool lockEnable)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSwipeLock (lockEnable);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setVibrate callback.
		/// </summary>
		static Delegate cb_setVibrate_Z;
#pragma warning disable 0169
		static Delegate GetSetVibrate_ZHandler ()
		{
			if (cb_setVibrate_Z == null)
				cb_setVibrate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVibrate_Z);
			return cb_setVibrate_Z;
		}

		static void n_SetVibrate_Z (IntPtr jnienv, IntPtr native__this, bool vibrationEnabled)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVibrate (vibrationEnabled);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for setVibrateIntensity. Its int argument is forwarded without a range check.
		/// </summary>
		static Delegate cb_setVibrateIntensity_I;
#pragma warning disable 0169
		static Delegate GetSetVibrateIntensity_IHandler ()
		{
			if (cb_setVibrateIntensity_I == null)
				cb_setVibrateIntensity_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetVibrateIntensity_I);
			return cb_setVibrateIntensity_I;
		}

		static void n_SetVibrateIntensity_I (IntPtr jnienv, IntPtr native__this, int intensity)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVibrateIntensity (intensity);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setZoomAnimation callback.
		/// </summary>
		static Delegate cb_setZoomAnimation;
#pragma warning disable 0169
		static Delegate GetSetZoomAnimationHandler ()
		{
			if (cb_setZoomAnimation == null)
				cb_setZoomAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetZoomAnimation);
			return cb_setZoomAnimation;
		}

		static void n_SetZoomAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetZoomAnimation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the showPagerIndicator callback.
		/// </summary>
		static Delegate cb_showPagerIndicator_Z;
#pragma warning disable 0169
		static Delegate GetShowPagerIndicator_ZHandler ()
		{
			if (cb_showPagerIndicator_Z == null)
				cb_showPagerIndicator_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowPagerIndicator_Z);
			return cb_showPagerIndicator_Z;
		}

		static void n_ShowPagerIndicator_Z (IntPtr jnienv, IntPtr native__this, bool showIndicator)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowPagerIndicator (showIndicator);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the showSkipButton callback.
		/// </summary>
		static Delegate cb_showSkipButton_Z;
#pragma warning disable 0169
		static Delegate GetShowSkipButton_ZHandler ()
		{
			if (cb_showSkipButton_Z == null)
				cb_showSkipButton_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowSkipButton_Z);
			return cb_showSkipButton_Z;
		}

		static void n_ShowSkipButton_Z (IntPtr jnienv, IntPtr native__this, bool showButton)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowSkipButton (showButton);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the showStatusBar callback.
		/// </summary>
		static Delegate cb_showStatusBar_Z;
#pragma warning disable 0169
		static Delegate GetShowStatusBar_ZHandler ()
		{
			if (cb_showStatusBar_Z == null)
				cb_showStatusBar_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowStatusBar_Z);
			return cb_showStatusBar_Z;
		}

		static void n_ShowStatusBar_Z (IntPtr jnienv, IntPtr native__this, bool isVisible)
		{
			global::Com.Github.Zalrolia.Appintro.AppIntroBase __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowStatusBar (isVisible);
		}
#pragma warning restore 0169

		/// <summary>
		/// Shared by every member of this class. It holds the Java class reference for
		/// com/github/zalrolia/appintro/AppIntroBase and caches the method and field IDs that the
		/// "name.signature" keys resolve to, so each ID is looked up only once.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroBase", typeof (AppIntroBase));

		/// <summary>
		/// The raw JNI class handle, taken from the peer type in _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared _members tells Java.Interop which Java class and ID cache belong to
		/// instances of this type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Used together with ThresholdType to decide when calls must go to this Java class's own
		/// implementation instead of a subclass override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that the _members table was created for.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer value says
		/// whether this peer takes over the passed reference.
		/// </summary>
		protected AppIntroBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/constructor[@name='AppIntroBase' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AppIntroBase () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the Java object already exists, for example when Java
			// constructed a managed subclass and the runtime then activated this peer. Creating
			// another one here would leave two Java objects for one managed instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is the runtime type and not AppIntroBase, so a managed subclass gets
				// an instance of its own Java class, through which Java can reach its overrides.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The new local reference is handed to the peer, which keeps its own reference to
				// the Java object; from this point on Handle is set.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object just allocated. This has to
				// happen after SetHandle so that callbacks made during construction can find this
				// peer.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Maps the Java getter and setter pair for back-button visibility to one C# property.
		/// Overriding either accessor changes what Java sees through the n_ callbacks above.
		/// </summary>
		public virtual unsafe bool BackButtonVisibilityWithDone {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='getBackButtonVisibilityWithDone' and count(parameter)=0]"
			[Register ("getBackButtonVisibilityWithDone", "()Z", "GetGetBackButtonVisibilityWithDoneHandler")]
			get {
				try {

					// InvokeVirtualBooleanMethod resolves the key once through _members. When the
					// instance is a managed subclass, Java.Interop calls this class's Java method
					// non-virtually, so a C# override that reads base reaches the Java code
					// instead of calling itself again.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getBackButtonVisibilityWithDone.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setBackButtonVisibilityWithDone' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setBackButtonVisibilityWithDone", "(Z)V", "GetSetBackButtonVisibilityWithDone_ZHandler")]
			set {
				try {
					// The argument block lives on the stack for this call only, which is why the
					// member is marked unsafe. One slot matches the single boolean in (Z)V.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Goes through the same virtual or non-virtual choice as the getter, so a base
					// call from an overriding setter reaches Java.
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setBackButtonVisibilityWithDone.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only mapping of the Java isPagerIndicatorEnabled method. There is no setter to
		/// bind.
		/// </summary>
		public virtual unsafe bool IsPagerIndicatorEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='isPagerIndicatorEnabled' and count(parameter)=0]"
			[Register ("isPagerIndicatorEnabled", "()Z", "GetIsPagerIndicatorEnabledHandler")]
			get {
				try {

					// The result comes from the Java method and not from the PagerIndicatorEnabled
					// field accessor; the two can be told apart only by what that method returns.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isPagerIndicatorEnabled.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Protected and virtual. Subclasses can override it, and Java calls reach the override
		/// through n_IsRtl.
		/// </summary>
		protected virtual bool IsRtl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='isRtl' and count(parameter)=0]"
			[Register ("isRtl", "()Z", "GetIsRtlHandler")]
			get {
				try {

					// No arguments are passed, so null stands in for the argument block.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isRtl.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only binding of isSkipButtonEnabled; to change it from C#, use ShowSkipButton or
		/// the protected SkipButtonEnabled field.
		/// </summary>
		public virtual unsafe bool IsSkipButtonEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='isSkipButtonEnabled' and count(parameter)=0]"
			[Register ("isSkipButtonEnabled", "()Z", "GetIsSkipButtonEnabledHandler")]
			get {
				try {

					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSkipButtonEnabled.()Z", this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Abstract with no body here, so every managed subclass must provide it. Java reads it
		/// through n_GetLayoutId.
		/// </summary>
		protected abstract int LayoutId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='getLayoutId' and count(parameter)=0]"
			[Register ("getLayoutId", "()I", "GetGetLayoutIdHandler")]
			get ;
		}

		/// <summary>
		/// Returns the pager through the Java getter, wrapped as the managed AppIntroViewPager
		/// peer.
		/// </summary>
		public virtual unsafe global::Com.Github.Zalrolia.Appintro.AppIntroViewPager Pager {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='getPager' and count(parameter)=0]"
			[Register ("getPager", "()Lcom/github/zalrolia/appintro/AppIntroViewPager;", "GetGetPagerHandler")]
			get {
				try {

					// The returned local reference is handed to GetObject with TransferLocalRef
					// and released there. A null result from Java becomes null.
					global::Com.Github.Zalrolia.Appintro.AppIntroViewPager __rm = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroViewPager> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getPager.()Lcom/github/zalrolia/appintro/AppIntroViewPager;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Binds isProgressButtonEnabled and setProgressButtonEnabled as one read/write property.
		/// </summary>
		public virtual unsafe bool ProgressButtonEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='isProgressButtonEnabled' and count(parameter)=0]"
			[Register ("isProgressButtonEnabled", "()Z", "GetIsProgressButtonEnabledHandler")]
			get {
				try {

					// Result of the Java getter, separate from the BaseProgressButtonEnabled field
					// accessor.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("isProgressButtonEnabled.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setProgressButtonEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setProgressButtonEnabled", "(Z)V", "GetSetProgressButtonEnabled_ZHandler")]
			set {
				try {
					// One boolean argument, matching the (Z)V signature of the setter.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setProgressButtonEnabled.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only list of slide fragments returned by the Java getSlides method.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Android.Support.V4.App.Fragment> Slides {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='getSlides' and count(parameter)=0]"
			[Register ("getSlides", "()Ljava/util/List;", "GetGetSlidesHandler")]
			get {
				try {

					// JavaList<Fragment>.FromJniHandle takes over the returned local reference and
					// gives back a generic IList view of the Java list.
					global::System.Collections.Generic.IList<global::Android.Support.V4.App.Fragment> __rm = global::Android.Runtime.JavaList<global::Android.Support.V4.App.Fragment>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSlides.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Binds getWizardMode and setWizardMode. Whether they touch the isWizardMode field depends
		/// on the Java code.
		/// </summary>
		public virtual unsafe bool WizardMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='getWizardMode' and count(parameter)=0]"
			[Register ("getWizardMode", "()Z", "GetGetWizardModeHandler")]
			get {
				try {

					// A boolean result needs no reference cleanup.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getWizardMode.()Z", this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setWizardMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setWizardMode", "(Z)V", "GetSetWizardMode_ZHandler")]
			set {
				try {
					// The single argument slot holds the new boolean for setWizardMode.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setWizardMode.(Z)V", this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='addSlide' and count(parameter)=1 and parameter[1][@type='android.support.v4.app.Fragment']]"
		[Register ("addSlide", "(Landroid/support/v4/app/Fragment;)V", "GetAddSlide_Landroid_support_v4_app_Fragment_Handler")]
		public virtual unsafe void AddSlide (global::Android.Support.V4.App.Fragment fragment)
		{
			// The argument slot holds the fragment's existing handle. No new reference is made, so
			// there is nothing to delete afterwards.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null fragment is passed as a zero handle, which Java receives as null. A
				// non-null fragment is cast to Java.Lang.Object to reach its Handle.
				__args [0] = new JniArgumentValue (fragment == null ? IntPtr.Zero : ((global::Java.Lang.Object) fragment).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addSlide.(Landroid/support/v4/app/Fragment;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='askForPermissions' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='int']]"
		[Register ("askForPermissions", "([Ljava/lang/String;I)V", "GetAskForPermissions_arrayLjava_lang_String_IHandler")]
		public virtual unsafe void AskForPermissions (string[] permissions, int slidesNumber)
		{
			// JNIEnv.NewArray builds a Java String[] from the managed array before the call,
			// because JNI cannot pass a managed array directly.
			IntPtr native_permissions = JNIEnv.NewArray (permissions);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_permissions);
				// slidesNumber is passed as a plain int in the second slot, matching the signature
				// ([Ljava/lang/String;I)V.
				__args [1] = new JniArgumentValue (slidesNumber);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("askForPermissions.([Ljava/lang/String;I)V", this, __args);
			} finally {
				// Only a non-null managed array has a Java array to copy back and release. The
				// copy makes element changes made by Java visible in the caller's array.
				if (permissions != null) {
					JNIEnv.CopyArray (native_permissions, permissions);
					// Freed only after the copy-back, because the copy reads from this Java array.
					JNIEnv.DeleteLocalRef (native_permissions);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='init' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Obsolete ("deprecated")]
		[Register ("init", "(Landroid/os/Bundle;)V", "GetInit_Landroid_os_Bundle_Handler")]
		public virtual unsafe void Init (global::Android.OS.Bundle savedInstanceState)
		{
			// Obsolete in line with the Java init method. The bundle is passed by handle, and null
			// becomes a Java null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (savedInstanceState == null ? IntPtr.Zero : ((global::Java.Lang.Object) savedInstanceState).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("init.(Landroid/os/Bundle;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onCanRequestNextPage' and count(parameter)=0]"
		[Register ("onCanRequestNextPage", "()Z", "GetOnCanRequestNextPageHandler")]
		public virtual unsafe bool OnCanRequestNextPage ()
		{
			// Also reachable from Java through n_OnCanRequestNextPage. An override here changes
			// both the C# call and the Java callback result.
			try {

				// InvokeVirtualBooleanMethod returns the Java boolean converted to bool.
				bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("onCanRequestNextPage.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onDonePressed' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("onDonePressed", "()V", "GetOnDonePressedHandler")]
		public virtual unsafe void OnDonePressed ()
		{
			// Deprecated parameterless form. The Fragment overload below has a separate JNI
			// signature and binding.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDonePressed.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onDonePressed' and count(parameter)=1 and parameter[1][@type='android.support.v4.app.Fragment']]"
		[Register ("onDonePressed", "(Landroid/support/v4/app/Fragment;)V", "GetOnDonePressed_Landroid_support_v4_app_Fragment_Handler")]
		public virtual unsafe void OnDonePressed (global::Android.Support.V4.App.Fragment currentFragment)
		{
			// The current fragment is passed by its handle; null is allowed and reaches Java as
			// null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (currentFragment == null ? IntPtr.Zero : ((global::Java.Lang.Object) currentFragment).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onDonePressed.(Landroid/support/v4/app/Fragment;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onIllegallyRequestedNextPage' and count(parameter)=0]"
		[Register ("onIllegallyRequestedNextPage", "()V", "GetOnIllegallyRequestedNextPageHandler")]
		public virtual unsafe void OnIllegallyRequestedNextPage ()
		{
			// A parameterless notification; Java calls its override through
			// n_OnIllegallyRequestedNextPage.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onIllegallyRequestedNextPage.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onNextPressed' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("onNextPressed", "()V", "GetOnNextPressedHandler")]
		public virtual unsafe void OnNextPressed ()
		{
			// Deprecated; it calls the Java onNextPressed with no arguments.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onNextPressed.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onPageSelected' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onPageSelected", "(I)V", "GetOnPageSelected_IHandler")]
		protected virtual unsafe void OnPageSelected (int position)
		{
			// Protected because the Java method is protected. Overrides receive positions from
			// Java through n_OnPageSelected_I.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (position);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onPageSelected.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onSkipPressed' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("onSkipPressed", "()V", "GetOnSkipPressedHandler")]
		public virtual unsafe void OnSkipPressed ()
		{
			// Deprecated parameterless form of onSkipPressed.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSkipPressed.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onSkipPressed' and count(parameter)=1 and parameter[1][@type='android.support.v4.app.Fragment']]"
		[Register ("onSkipPressed", "(Landroid/support/v4/app/Fragment;)V", "GetOnSkipPressed_Landroid_support_v4_app_Fragment_Handler")]
		public virtual unsafe void OnSkipPressed (global::Android.Support.V4.App.Fragment currentFragment)
		{
			// The Fragment overload of onSkipPressed; a null argument becomes a zero handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (currentFragment == null ? IntPtr.Zero : ((global::Java.Lang.Object) currentFragment).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSkipPressed.(Landroid/support/v4/app/Fragment;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onSlideChanged' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("onSlideChanged", "()V", "GetOnSlideChangedHandler")]
		public virtual unsafe void OnSlideChanged ()
		{
			// Deprecated parameterless form of onSlideChanged.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSlideChanged.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='onSlideChanged' and count(parameter)=2 and parameter[1][@type='android.support.v4.app.Fragment'] and parameter[2][@type='android.support.v4.app.Fragment']]"
		[Register ("onSlideChanged", "(Landroid/support/v4/app/Fragment;Landroid/support/v4/app/Fragment;)V", "GetOnSlideChanged_Landroid_support_v4_app_Fragment_Landroid_support_v4_app_Fragment_Handler")]
		public virtual unsafe void OnSlideChanged (global::Android.Support.V4.App.Fragment oldFragment, global::Android.Support.V4.App.Fragment newFragment)
		{
			// Two argument slots: the old fragment is first and the new one second, each turned
			// into a zero handle when null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (oldFragment == null ? IntPtr.Zero : ((global::Java.Lang.Object) oldFragment).Handle);
				__args [1] = new JniArgumentValue (newFragment == null ? IntPtr.Zero : ((global::Java.Lang.Object) newFragment).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSlideChanged.(Landroid/support/v4/app/Fragment;Landroid/support/v4/app/Fragment;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setButtonState' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='boolean']]"
		[Register ("setButtonState", "(Landroid/view/View;Z)V", "GetSetButtonState_Landroid_view_View_ZHandler")]
		protected virtual unsafe void SetButtonState (global::Android.Views.View button, bool show)
		{
			// Protected helper that passes a button View and a boolean. A null button is sent as a
			// zero handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (button == null ? IntPtr.Zero : ((global::Java.Lang.Object) button).Handle);
				__args [1] = new JniArgumentValue (show);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setButtonState.(Landroid/view/View;Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setColorTransitionsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setColorTransitionsEnabled", "(Z)V", "GetSetColorTransitionsEnabled_ZHandler")]
		public virtual unsafe void SetColorTransitionsEnabled (bool colorTransitionsEnabled)
		{
			// One boolean argument forwarded to setColorTransitionsEnabled.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (colorTransitionsEnabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setColorTransitionsEnabled.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setCustomIndicator' and count(parameter)=1 and parameter[1][@type='com.github.zalrolia.appintro.IndicatorController']]"
		[Register ("setCustomIndicator", "(Lcom/github/zalrolia/appintro/IndicatorController;)V", "GetSetCustomIndicator_Lcom_github_zalrolia_appintro_IndicatorController_Handler")]
		public virtual unsafe void SetCustomIndicator (global::Com.Github.Zalrolia.Appintro.IIndicatorController controller)
		{
			// The controller is passed by its Java handle. A null controller becomes a Java null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (controller == null ? IntPtr.Zero : ((global::Java.Lang.Object) controller).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCustomIndicator.(Lcom/github/zalrolia/appintro/IndicatorController;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setCustomTransformer' and count(parameter)=1 and parameter[1][@type='android.support.v4.view.ViewPager.PageTransformer']]"
		[Register ("setCustomTransformer", "(Landroid/support/v4/view/ViewPager$PageTransformer;)V", "GetSetCustomTransformer_Landroid_support_v4_view_ViewPager_PageTransformer_Handler")]
		public virtual unsafe void SetCustomTransformer (global::Android.Support.V4.View.ViewPager.IPageTransformer transformer)
		{
			// The cast to Java.Lang.Object gets the handle of an interface-typed peer. A null
			// transformer is sent as a zero handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (transformer == null ? IntPtr.Zero : ((global::Java.Lang.Object) transformer).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCustomTransformer.(Landroid/support/v4/view/ViewPager$PageTransformer;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setDepthAnimation' and count(parameter)=0]"
		[Register ("setDepthAnimation", "()V", "GetSetDepthAnimationHandler")]
		public virtual unsafe void SetDepthAnimation ()
		{
			// No arguments. This and the other animation setters differ only in the Java method
			// they name.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setDepthAnimation.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setFadeAnimation' and count(parameter)=0]"
		[Register ("setFadeAnimation", "()V", "GetSetFadeAnimationHandler")]
		public virtual unsafe void SetFadeAnimation ()
		{
			// Calls setFadeAnimation on the Java object.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setFadeAnimation.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setFlowAnimation' and count(parameter)=0]"
		[Register ("setFlowAnimation", "()V", "GetSetFlowAnimationHandler")]
		public virtual unsafe void SetFlowAnimation ()
		{
			// Calls setFlowAnimation on the Java object.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setFlowAnimation.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setGoBackLock' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setGoBackLock", "(Z)V", "GetSetGoBackLock_ZHandler")]
		public virtual unsafe void SetGoBackLock (bool lockEnabled)
		{
			// Forwards the lock flag to setGoBackLock.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (lockEnabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setGoBackLock.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setImmersiveMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setImmersiveMode", "(Z)V", "GetSetImmersiveMode_ZHandler")]
		public virtual unsafe void SetImmersiveMode (bool isEnabled)
		{
			// One-argument immersive-mode call. Its key names the (Z)V overload.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isEnabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setImmersiveMode.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setImmersiveMode' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
		[Register ("setImmersiveMode", "(ZZ)V", "GetSetImmersiveMode_ZZHandler")]
		public virtual unsafe void SetImmersiveMode (bool isEnabled, bool isSticky)
		{
			// Two-argument overload. Its (ZZ)V key keeps it apart from the one-flag form, and the
			// slot order is isEnabled then isSticky.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (isEnabled);
				__args [1] = new JniArgumentValue (isSticky);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setImmersiveMode.(ZZ)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setIndicatorColor' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setIndicatorColor", "(II)V", "GetSetIndicatorColor_IIHandler")]
		public virtual unsafe void SetIndicatorColor (int selectedIndicatorColor, int unselectedIndicatorColor)
		{
			// Both ints are passed in Java parameter order: the selected colour in slot 0, the
			// unselected colour in slot 1.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (selectedIndicatorColor);
				__args [1] = new JniArgumentValue (unselectedIndicatorColor);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setIndicatorColor.(II)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setNavBarColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setNavBarColor", "(I)V", "GetSetNavBarColor_IHandler")]
		public virtual unsafe void SetNavBarColor (int color)
		{
			// The int overload. Overload resolution in C# picks this one for an int and the string
			// one below for a string.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (color);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setNavBarColor.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setNavBarColor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setNavBarColor", "(Ljava/lang/String;)V", "GetSetNavBarColor_Ljava_lang_String_Handler")]
		public virtual unsafe void SetNavBarColor (string Color)
		{
			// JNIEnv.NewString creates a Java string from the managed one for the call.
			IntPtr native_Color = JNIEnv.NewString (Color);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_Color);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setNavBarColor.(Ljava/lang/String;)V", this, __args);
			} finally {
				// The temporary Java string reference is deleted in finally, so it is freed
				// whether or not the call throws.
				JNIEnv.DeleteLocalRef (native_Color);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setNextPageSwipeLock' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setNextPageSwipeLock", "(Z)V", "GetSetNextPageSwipeLock_ZHandler")]
		public virtual unsafe void SetNextPageSwipeLock (bool lockEnable)
		{
			// Forwards the flag to setNextPageSwipeLock.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (lockEnable);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setNextPageSwipeLock.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setOffScreenPageLimit' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setOffScreenPageLimit", "(I)V", "GetSetOffScreenPageLimit_IHandler")]
		public virtual unsafe void SetOffScreenPageLimit (int limit)
		{
			// The int limit is passed as given.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (limit);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setOffScreenPageLimit.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setProgressIndicator' and count(parameter)=0]"
		[Register ("setProgressIndicator", "()V", "GetSetProgressIndicatorHandler")]
		public virtual unsafe void SetProgressIndicator ()
		{
			// No arguments; calls setProgressIndicator.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setProgressIndicator.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setScrollDurationFactor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setScrollDurationFactor", "(I)V", "GetSetScrollDurationFactor_IHandler")]
		protected virtual unsafe void SetScrollDurationFactor (int factor)
		{
			// Protected, matching the Java method's access. factor is passed unchanged.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (factor);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setScrollDurationFactor.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setSlideOverAnimation' and count(parameter)=0]"
		[Register ("setSlideOverAnimation", "()V", "GetSetSlideOverAnimationHandler")]
		public virtual unsafe void SetSlideOverAnimation ()
		{
			// Calls setSlideOverAnimation on the Java object.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSlideOverAnimation.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setSwipeLock' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSwipeLock", "(Z)V", "GetSetSwipeLock_ZHandler")]
		public virtual unsafe void SetSwipeLock (bool lockEnable)
		{
			// Forwards the flag to setSwipeLock.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (lockEnable);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSwipeLock.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setVibrate' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setVibrate", "(Z)V", "GetSetVibrate_ZHandler")]
		public virtual unsafe void SetVibrate (bool vibrationEnabled)
		{
			// Forwards the flag to setVibrate. The IsVibrateOn field can be checked afterwards to
			// see what Java stored.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (vibrationEnabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVibrate.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setVibrateIntensity' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setVibrateIntensity", "(I)V", "GetSetVibrateIntensity_IHandler")]
		public virtual unsafe void SetVibrateIntensity (int intensity)
		{
			// Forwards the intensity to setVibrateIntensity. The VibrateIntensity field gives
			// direct access to the stored value.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (intensity);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setVibrateIntensity.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='setZoomAnimation' and count(parameter)=0]"
		[Register ("setZoomAnimation", "()V", "GetSetZoomAnimationHandler")]
		public virtual unsafe void SetZoomAnimation ()
		{
			// Calls setZoomAnimation on the Java object.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setZoomAnimation.()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='showPagerIndicator' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showPagerIndicator", "(Z)V", "GetShowPagerIndicator_ZHandler")]
		public virtual unsafe void ShowPagerIndicator (bool showIndicator)
		{
			// Forwards the flag to showPagerIndicator.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showIndicator);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showPagerIndicator.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='showSkipButton' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showSkipButton", "(Z)V", "GetShowSkipButton_ZHandler")]
		public virtual unsafe void ShowSkipButton (bool showButton)
		{
			// Forwards the flag to showSkipButton.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showButton);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showSkipButton.(Z)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/method[@name='showStatusBar' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showStatusBar", "(Z)V", "GetShowStatusBar_ZHandler")]
		public virtual unsafe void ShowStatusBar (bool isVisible)
		{
			// Forwards the flag to showStatusBar.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isVisible);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showStatusBar.(Z)V", this, __args);
			} finally {
			}
		}

		//Metadata.xml XPath class reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/class[@name='AppIntroBase.PagerOnPageChangeListener']"
		[global::Android.Runtime.Register ("com/github/zalrolia/appintro/AppIntroBase$PagerOnPageChangeListener", DoNotGenerateAcw=true)]
		public class PagerOnPageChangeListener : global::Java.Lang.Object, global::Android.Support.V4.View.ViewPager.IOnPageChangeListener
		{

			/// <summary>
			/// Cache for the listener's onPageScrollStateChanged callback. These static fields
			/// belong to the nested class, separate from the outer class's caches.
			/// </summary>
			static Delegate cb_onPageScrollStateChanged_I;
#pragma warning disable 0169
			static Delegate GetOnPageScrollStateChanged_IHandler ()
			{
				if (cb_onPageScrollStateChanged_I == null)
					cb_onPageScrollStateChanged_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageScrollStateChanged_I);
				return cb_onPageScrollStateChanged_I;
			}

			/// <summary>
			/// Runs when the Java pager reports a scroll-state change to a managed subclass of this
			/// listener.
			/// </summary>
			static void n_OnPageScrollStateChanged_I (IntPtr jnienv, IntPtr native__this, int state)
			{
				global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageScrollStateChanged (state);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the onPageScrolled callback. The IFI suffix stands for int, float, int in
			/// the JNI signature.
			/// </summary>
			static Delegate cb_onPageScrolled_IFI;
#pragma warning disable 0169
			static Delegate GetOnPageScrolled_IFIHandler ()
			{
				if (cb_onPageScrolled_IFI == null)
					cb_onPageScrolled_IFI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float, int>) n_OnPageScrolled_IFI);
				return cb_onPageScrolled_IFI;
			}

			/// <summary>
			/// Receives the page index, the fractional offset as a float and the offset in pixels,
			/// in that order.
			/// </summary>
			static void n_OnPageScrolled_IFI (IntPtr jnienv, IntPtr native__this, int position, float positionOffset, int positionOffsetPixels)
			{
				global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageScrolled (position, positionOffset, positionOffsetPixels);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the listener's own onPageSelected callback. It has the same name as the
			/// outer class's field but is a separate static member.
			/// </summary>
			static Delegate cb_onPageSelected_I;
#pragma warning disable 0169
			static Delegate GetOnPageSelected_IHandler ()
			{
				if (cb_onPageSelected_I == null)
					cb_onPageSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageSelected_I);
				return cb_onPageSelected_I;
			}

			/// <summary>
			/// Dispatches to the listener's OnPageSelected, not the activity's.
			/// </summary>
			static void n_OnPageSelected_I (IntPtr jnienv, IntPtr native__this, int position)
			{
				global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Github.Zalrolia.Appintro.AppIntroBase.PagerOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageSelected (position);
			}
#pragma warning restore 0169

			/// <summary>
			/// The JNI class handle of the nested Java class, which has a $ in its name.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points Java.Interop at the listener's own _members table, not the outer class's.
			/// </summary>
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
			/// Wraps a listener object that already exists in Java, for use by the runtime.
			/// </summary>
			protected PagerOnPageChangeListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/class[@name='AppIntroBase.PagerOnPageChangeListener']/constructor[@name='AppIntroBase.PagerOnPageChangeListener' and count(parameter)=1 and parameter[1][@type='com.github.zalrolia.appintro.AppIntroBase']]"
			[Register (".ctor", "(Lcom/github/zalrolia/appintro/AppIntroBase;)V", "")]
			public unsafe PagerOnPageChangeListener (global::Com.Github.Zalrolia.Appintro.AppIntroBase __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-static inner Java class takes its enclosing instance as the first
				// constructor argument, so the JNI signature must name the outer class. For this
				// class itself the value is "(Lcom/github/zalrolia/appintro/AppIntroBase;)V".
				// It is built from GetType().DeclaringType at run time rather than written out.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";

				// Skips creation when the Java object already exists and this peer was activated
				// for it.
				if (Handle != IntPtr.Zero)
					return;

				// This constructor needs an argument block, unlike the outer class's no-argument
				// constructor.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The enclosing activity is passed by handle. A null __self becomes a zero
					// handle.
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// GetType() again selects the runtime type, so a managed subclass of the
					// listener gets its own Java class.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the same signature and the activity argument,
					// after the handle has been attached to this peer.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Only the raw handle of __self went into the argument block. KeepAlive keeps
					// its managed peer, and the handle it owns, alive until the Java constructor
					// has returned.
					global::System.GC.KeepAlive (__self);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/class[@name='AppIntroBase.PagerOnPageChangeListener']/method[@name='onPageScrollStateChanged' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onPageScrollStateChanged", "(I)V", "GetOnPageScrollStateChanged_IHandler")]
			public virtual unsafe void OnPageScrollStateChanged (int state)
			{
				// Forwards the scroll state int to the Java listener method.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (state);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("onPageScrollStateChanged.(I)V", this, __args);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/class[@name='AppIntroBase.PagerOnPageChangeListener']/method[@name='onPageScrolled' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='float'] and parameter[3][@type='int']]"
			[Register ("onPageScrolled", "(IFI)V", "GetOnPageScrolled_IFIHandler")]
			public virtual unsafe void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels)
			{
				// Three slots in signature order: position, positionOffset and
				// positionOffsetPixels.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (position);
					__args [1] = new JniArgumentValue (positionOffset);
					__args [2] = new JniArgumentValue (positionOffsetPixels);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("onPageScrolled.(IFI)V", this, __args);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.zalrolia.appintro']/class[@name='AppIntroBase']/class[@name='AppIntroBase.PagerOnPageChangeListener']/method[@name='onPageSelected' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onPageSelected", "(I)V", "GetOnPageSelected_IHandler")]
			public virtual unsafe void OnPageSelected (int position)
			{
				// Forwards the selected index to the listener's Java onPageSelected.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (position);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("onPageSelected.(I)V", this, __args);
				} finally {
				}
			}

			/// <summary>
			/// Declared inside the nested class so that its name lookups resolve against the
			/// listener's Java class and not against AppIntroBase's _members.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/github/zalrolia/appintro/AppIntroBase$PagerOnPageChangeListener", typeof (PagerOnPageChangeListener));
		}
	}
}
