/*
 * Holds the request codes and the file name rules used for taking pictures and picking images or
 * files.
 */
using Android.Graphics;
using System;

namespace SiProven.Droid.FrameWork
{
    public class MediaUtils
    {
        /// <summary>
        /// The request codes have distinct values so a result handler can tell which request
        /// returned.
        /// </summary>
        public const int CapturePictureRequestCode = 290;
        public const string JPEG_FILE_PREFIX = "IMG_";
        public const string JPEG_FILE_SUFFIX = ".jpg";

        public const int ChooseImageFromGallery = 0;
        public const int TakePicture = 1;

        public const int SelectPictureRequestCode = 230;
        public const int SelectPicturePickerRequestCode = 239;
        public const int SelectFileRequestCode = 240;
        public const int PublishImageRequestCode = 231;

        public const int GalleryImageRequestCode = 251;

        public static string UniqueImageFilename => $"{UniquePrefixImageFile}{JPEG_FILE_SUFFIX}";

        /// <summary>
        /// Gives the prefix, an extra underscore and the local time as yyyyMMdd_HHmmss, so two
        /// names made within the same second are equal.
        /// </summary>
        public static string UniquePrefixImageFile => $"{JPEG_FILE_PREFIX}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}";

        public static int CalculateInSampleSize(BitmapFactory.Options bitmapOptions, int actualWidth, int actualHeight)
        {
            return 0;
        }
    }
}
