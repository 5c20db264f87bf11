// Stand-in for the Android host (Android.Support.V4.Content: ContextCompat, FileProvider): written from this app's calls.
using Android.Content;
using Android.Content.PM;
using Android.StandIn;

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return Permissions.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        }

        public static int GetColor(Context context, int id)
        {
            return Phone.Resources.GetColor(id);
        }

        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
        {
            return new Android.Graphics.Drawables.Drawable { StandInSource = "res:" + id };
        }

        public static Java.IO.File[] GetExternalFilesDirs(Context context, string type)
        {
            // Only the primary directory here; Android lists one per storage volume.
            return new[] { context.GetExternalFilesDir(type) };
        }
    }

    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.ForContent(authority, file.AbsolutePath);
        }
    }
}
