// Stand-in for the Android host (Android.Gms.Common.GoogleApiAvailability): written from this app's calls.
namespace Android.Gms.Common
{
    public partial class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    /// <summary>
    /// Play Services are always available on the stand-in device.
    /// </summary>
    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Android.Content.Context context)
        {
            return ConnectionResult.Success;
        }

        public bool ShowErrorDialogFragment(Android.App.Activity activity, int errorCode, int requestCode)
        {
            return false;
        }
    }
}
