// Stand-in for the Android host (Android.Gms.Maps.SupportMapFragment): written from this app's calls.
namespace Android.Gms.Maps
{
    /// <summary>
    /// No map is drawn: the fragment's view is an empty frame the app can add to.
    /// </summary>
    public partial class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        public SupportMapFragment()
        {
        }

        protected SupportMapFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return new Android.Widget.FrameLayout(Activity);
        }
    }
}
