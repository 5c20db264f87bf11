/*
 * Holds the outcome, saved path, source Uri and error text of one image processing run.
 */
using Android.Net;

namespace SiProven.Droid.FrameWork
{
    public class BitmapWorkerTaskResult
    {

        public EnumImageCapturedStatus Status { get; set; }

        public string Path { get; set; }

        public Uri Uri { get; set; }

        public string Error { get; set; }

    }
}
