using Android.Graphics;

namespace SiProven.Droid.Interface
{
    /// <summary>
    /// A screen or dialog that asked for a picture: FileUri is the file prepared for it, and
    /// SaveImage receives the decoded bitmap from BitmapWorkerTask. With saveImage the bitmap is
    /// written to FileUri; otherwise the picked file is used as it is.
    /// </summary>
    public interface IChoosableImage
    {
        Java.IO.File FileUri { get; }

        void SaveImage(Bitmap bitmap, Android.Net.Uri uri, bool saveImage);
    }
}
