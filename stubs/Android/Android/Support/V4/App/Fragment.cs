// Stand-in for the Android host (Android.Support.V4.App.Fragment): written from this app's calls.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>A fragment; its FragmentManager runs the lifecycle calls in Android's order.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public View View { get; internal set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(Activity);

        private FragmentManager childFragmentManager;

        public bool IsAdded { get; internal set; }

        public bool IsResumed { get; internal set; }

        public bool IsRemoving { get; internal set; }

        public bool IsVisible => IsAdded && View != null && View.IsShown;

        public bool RetainInstance { get; set; }

        public bool HasOptionsMenu { get; private set; }

        /// <summary>
        /// An unattached fragment throws NullReferenceException here, where the real one throws
        /// IllegalStateException.
        /// </summary>
        public Android.Content.Res.Resources Resources => Activity.Resources;

        public string GetString(int resId)
        {
            return Activity.GetString(resId);
        }

        public void SetHasOptionsMenu(bool hasMenu)
        {
            HasOptionsMenu = hasMenu;
        }

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        /// <summary>Starts the activity through the host; its result comes back to this fragment's OnActivityResult.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Android.StandIn.ActivityStack.Start(Activity, intent, requestCode, (result, data) => OnActivityResult(requestCode, (int)result, data));
        }
    }
}
