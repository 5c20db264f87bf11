/*
 * Gates actions behind Android runtime permissions. Below API 23, or when the tested permission is
 * already granted, the action runs at once; otherwise the permission group is requested under a
 * fixed request code, sometimes after a rationale snackbar. When a request is made, the action is
 * not run here, and the grant result comes back through the activity's permission callback keyed
 * by that code. OpenPermissionSettings is an instance member of an abstract class, so it needs a
 * subclass instance, and it offers a dialog leading to the app's system settings page.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;

namespace SiProven.Droid.FrameWork
{
    public abstract class AppPermissions
    {
        /// <summary>
        /// API level at which Android introduced runtime permissions; Check compares the device SDK
        /// against it.
        /// </summary>
        public const int MarshMallow = 23;

        /// <summary>
        /// The four request codes, 123 to 126, must stay distinct so the activity callback can tell
        /// which group was answered.
        /// </summary>
        public const int RequestLocationId = 123;

        public const int RequestStorageId = 124;

		public const int RequestPhoneId = 125;

        public const int RequestCameraId = 126;

		/// <summary>
		/// Union of the four group arrays below, in the same order.
		/// </summary>
		public static readonly string[] Permissions =
        {
			Android.Manifest.Permission.AccessCoarseLocation,
			Android.Manifest.Permission.AccessFineLocation,
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.ReadExternalStorage,
            Android.Manifest.Permission.ReadPhoneState,
            Android.Manifest.Permission.Camera
        };

		public static readonly string[] Location =
		{
			Android.Manifest.Permission.AccessCoarseLocation,
			Android.Manifest.Permission.AccessFineLocation
		};

		public static readonly string[] Storage =
		{
			Android.Manifest.Permission.WriteExternalStorage,
			Android.Manifest.Permission.ReadExternalStorage
		};

        public static readonly string[] Phone =
        {
            Android.Manifest.Permission.ReadPhoneState
        };

        public static readonly string[] Camera =
        {
            Android.Manifest.Permission.Camera
        };

		/// <summary>
		/// Each CheckX method tests one representative permission but requests its whole group.
		/// </summary>
		public static void CheckLocationPermission(Activity context, Action action, View view = null)
		{
            // Only fine location is tested, so a user who granted only coarse location is asked
            // again.
            Check(context, action, Android.Manifest.Permission.AccessFineLocation, Location, RequestLocationId, view);
		}

		public static void CheckStoragePermission(Activity context, Action action, View view = null)
		{
            Check(context, action, Android.Manifest.Permission.WriteExternalStorage, Storage, RequestStorageId, view);
		}

		public static void CheckPhonePermission(Activity context, Action action, View view = null)
		{
            Check(context, action, Android.Manifest.Permission.ReadPhoneState, Phone, RequestPhoneId, view);
        }

        public static void CheckCameraPermission(Activity context, Action action, View view = null)
        {
            Check(context, action, Android.Manifest.Permission.Camera, Camera, RequestCameraId, view);
        }

		/// <summary>
		/// Below API 23 permissions are granted at install time, so the action runs immediately.
		/// </summary>
		public static void Check(Activity context, Action action, string permission, string[] permissions, int requestCode, View view = null)
		{
            //Solo para versiones menores a 23
			if ((int)Build.VERSION.SdkInt < MarshMallow)
			{
				// Runs synchronously on the caller's thread, before Check returns.
				action();
                return;
			}

			CheckPermission(context, action, permission, permissions, requestCode, view);
		}

		public static bool IsPermissionEnabled(Context pContext, string pPermission)
		{
			// Any result other than Granted, including denied, gives false.
			return ContextCompat.CheckSelfPermission(pContext, pPermission) == Android.Content.PM.Permission.Granted;
		}

        /// <summary>
        /// Runs the action immediately if granted; otherwise it requests the permissions, and the
        /// result arrives through the activity's request-code callback.
        /// </summary>
        public static void CheckPermission(Activity context, Action action, string permission, string[] permissions, int requestCode, View view = null)
        {
            if (IsPermissionEnabled(context, permission))
            {
                // The return keeps an already granted permission from being requested again.
                action();
                return;
            }

            //Deberia mostrar primero mensaje?
            if (ActivityCompat.ShouldShowRequestPermissionRationale(context, permission) && view != null)
            {
				// The rationale is shown only when the system asks for one and a view exists to
				// host the snackbar; without a view the request is made directly.
				Cls_Utils.SnackBar(view, Resource.String.permissions_rational, Android.Support.Design.Widget.Snackbar.LengthLong, global::Android.Resource.String.Ok, 
					 state =>
                {
					// The request waits for the user to tap OK; if the snackbar times out
					// untapped, no request is made.
					ActivityCompat.RequestPermissions(context, permissions, requestCode);
				});
                // Without this return the permissions would be requested immediately as well as
                // from the snackbar.
                return;
            }

            //Hace la solicitud de los permisos
            ActivityCompat.RequestPermissions(context, permissions, requestCode);
        }

        public void OpenPermissionSettings(Android.Content.Context context)
        {
			// The close button's handler is empty, so dismissing leaves permissions unchanged.
			Cls_Utils.Confirm(context, Resource.String.permissions_title, Resource.String.permissions_message, Resource.String.button_settings, (a, b) =>
			{
                // Opens this app's system settings page so the user can grant permissions that
                // were denied.
                var settingsIntent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", Android.Net.Uri.Parse("package:" + context.PackageName))
                                                .AddFlags(ActivityFlags.NoHistory)
                                                .AddFlags(ActivityFlags.NewTask)
                                                .AddFlags(ActivityFlags.ExcludeFromRecents);
                
                // NewTask is needed because the context may not be an Activity, and NoHistory
                // keeps the settings screen off the back stack.
                context.StartActivity(settingsIntent);
			}, Resource.String.button_close, (a, b) => { }, int.MinValue, Resource.Color.colorPrimary, false);   
        }
	}
}
