using Android.Content;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid
{
    /// <summary>
    /// File helpers under the name the survey and the download helper use. It lives in
    /// SiProven.Droid, so it is the FileUtils those files see; Copy is Android's.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Path of the file behind a picked content or file uri (Cls_Utils.GetFilePath), or null.
        /// </summary>
        public static string GetPath(Context context, Android.Net.Uri uri)
        {
            return Cls_Utils.GetFilePath(context, uri);
        }

        public static long Copy(Java.IO.FileDescriptor source, Java.IO.FileDescriptor destination)
        {
            return Android.OS.FileUtils.Copy(source, destination);
        }
    }
}
