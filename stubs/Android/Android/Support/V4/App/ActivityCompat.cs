// Stand-in for the Android host (Android.Support.V4.App.ActivityCompat): written from this app's calls.
using Android.StandIn;

namespace Android.Support.V4.App
{
    public partial class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        /// <summary>Asks the user (the console: Phone.PendingPermissions / Phone.AnswerPermissions) and calls OnRequestPermissionsResult.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            Permissions.Ask(activity, permissions, requestCode);
        }

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission)
        {
            return Permissions.ShouldShowRationale(permission);
        }
    }
}
