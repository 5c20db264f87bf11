using System;
using System.Threading.Tasks;
using Android.Graphics;
using SiProven.Droid.Interface;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Decodes a taken or picked picture, scaled down to fit 960 x 1600 and turned upright, and
    /// hands the bitmap to the requester's SaveImage (a null bitmap when it cannot be read). The
    /// picture is read from the requester's FileUri (the camera's output file, or the picked
    /// file's path), else from the uri's path.
    /// </summary>
    public class BitmapWorkerTask
    {
        private const int MaxWidth = 960;
        private const int MaxHeight = 1600;

        public IChoosableImage Context { get; private set; }

        public Android.Net.Uri Uri { get; private set; }

        public Java.IO.File FileUri { get; private set; }

        /// <summary>
        /// Whether the requester writes the bitmap to its FileUri (true) or keeps the picked file.
        /// </summary>
        public bool SaveImage { get; private set; }

        public BitmapWorkerTask(IChoosableImage context, Android.Net.Uri uri, Java.IO.File file)
            : this(context, uri, file, true)
        {
        }

        public BitmapWorkerTask(IChoosableImage context, Android.Net.Uri uri, Java.IO.File file, bool saveImage)
        {
            Context = context;
            Uri = uri;
            FileUri = file;
            SaveImage = saveImage;
        }

        /// <summary>
        /// Runs from the UI thread; SaveImage is called back on it.
        /// </summary>
        public async Task Execute()
        {
            Bitmap bitmap = null;
            try
            {
                string path = FileUri != null ? FileUri.AbsolutePath : Uri?.Path;
                if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                    bitmap = await Decode(path);
            }
            catch (Exception)
            {
                bitmap = null;
            }
            Context.SaveImage(bitmap, Uri, SaveImage);
        }

        private static async Task<Bitmap> Decode(string path)
        {
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            using (var bounds = await BitmapFactory.DecodeFileAsync(path, options))
            {
            }

            var decodeOptions = new BitmapFactory.Options
            {
                InJustDecodeBounds = false,
                InSampleSize = BitmapWorkerTask2.CalculateInSampleSize(options, MaxWidth, MaxHeight)
            };
            var image = await BitmapFactory.DecodeFileAsync(path, decodeOptions);
            if (image == null)
                return null;

            image = BitmapWorkerTask2.ChangeOrientation(path, image);

            float ratio = Math.Min((float)MaxWidth / image.Width, (float)MaxHeight / image.Height);
            if (ratio >= 1f)
                return image;

            var scaled = Bitmap.CreateScaledBitmap(image, (int)(image.Width * ratio), (int)(image.Height * ratio), true);
            if (!image.IsRecycled)
                image.Recycle();
            return scaled;
        }
    }
}
