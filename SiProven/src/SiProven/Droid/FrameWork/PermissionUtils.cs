using System;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Location permission checks of the launch and disclosure screens, on top of AppPermissions
    /// (whose Location group is the in-use request). Background location exists from Android 10
    /// (API 29); before that the in-use grant covers it.
    /// </summary>
    public class PermissionUtils : AppPermissions
    {
        public static readonly string[] BackgroundLocation =
        {
            Manifest.Permission.AccessBackgroundLocation
        };

        public static PermissionUtils Instance { get; } = new PermissionUtils();

        public static bool CheckLocationPermission(Activity context)
        {
            return IsPermissionEnabled(context, Manifest.Permission.AccessFineLocation);
        }

        public static bool CheckBackgroundPermission(Activity context)
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
                return CheckLocationPermission(context);
            return CheckLocationPermission(context) && IsPermissionEnabled(context, Manifest.Permission.AccessBackgroundLocation);
        }

        /// <summary>
        /// True only when something was answered and every answer is a grant.
        /// </summary>
        public static bool CheckGrantedPermissions(Permission[] grantResults)
        {
            return grantResults != null && grantResults.Length > 0 && grantResults.All(g => g == Permission.Granted);
        }

        /// <summary>
        /// Opens this app's settings page, where denied permissions can be granted, then runs
        /// onOpened.
        /// </summary>
        public void OpenPermissionSettings(Activity context, Action onOpened)
        {
            var settingsIntent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse("package:" + context.PackageName))
                .AddFlags(ActivityFlags.NoHistory)
                .AddFlags(ActivityFlags.NewTask)
                .AddFlags(ActivityFlags.ExcludeFromRecents);
            context.StartActivity(settingsIntent);
            onOpened?.Invoke();
        }
    }
}
