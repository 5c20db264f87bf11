/*
 * Prepares a captured photo for a caller that implements IChoosable. It checks that the file
 * exists and decodes it at a reduced sample size. When it is larger than the bounds, the photo is
 * rotated upright from its EXIF orientation, scaled and saved as JPEG over the target path. The
 * outcome, path and any error are collected in a BitmapWorkerTaskResult and passed to the caller's
 * OnImage.
 */
using Android.Graphics;
using Android.Media;
using Android.Net;
using Java.IO;
using SiProven.Droid.Interface;
using System;
using System.Threading.Tasks;

namespace SiProven.Droid.FrameWork
{
    public class BitmapWorkerTask2
    {

        public Android.Net.Uri Uri { get; private set; }

        public Java.IO.File FileUri { get; private set; }

        public BitmapWorkerTaskResult Result { get; private set; }

        public IChoosable Context { get; private set; }


        public BitmapWorkerTask2(IChoosable context, Android.Net.Uri uri, Java.IO.File file)
        {
            Uri = uri;
            FileUri = file;
            Context = context;
            Result = new BitmapWorkerTaskResult();
        }


        public async Task Execute()
        {
            Result.Uri = Uri;
            // The same path is passed as source and target, so a resized photo overwrites the
            // original. The bounds are 960 wide by 1600 high.
            await ResizeImageIfNeeded(FileUri.AbsolutePath, FileUri.AbsolutePath, 960f, 1600f);

            Result.Path = FileUri.AbsolutePath;
            // OnImage is called whatever the Status, so the receiver has to check Status and Error
            // itself.
            Context.OnImage(Result);
        }

        public async Task ResizeImageIfNeeded(string sourceFile, string targetFile, float maxWidth, float maxHeight)
        {
            // Check whether original file even exists
            if (System.IO.File.Exists(sourceFile))
            {
                // First decode image without allocating memory to get dimensions
                BitmapFactory.Options options = new BitmapFactory.Options();
                // A bounds-only decode fills OutWidth and OutHeight on options without loading
                // pixels. The using block just disposes whatever the call returns.
                options.InJustDecodeBounds = true;
                using (var bmp = await BitmapFactory.DecodeFileAsync(sourceFile, options))
                {
                }

                // Decode bitmap
                options = new BitmapFactory.Options
                {
                    InJustDecodeBounds = false,
                    InSampleSize = CalculateInSampleSize(options, (int)maxWidth, (int)maxHeight)
                };

                // The initializer above still read the bounds from the first options object,
                // because the new object is only assigned to options once it is built.
                using (var image = await BitmapFactory.DecodeFileAsync(sourceFile, options))
                {
                    if (image != null)
                    {
                        try
                        {
                            // The size as the photo is shown: a quarter turn in its EXIF orientation
                            // swaps width and height.
                            bool turned = ExifToDegrees(new ExifInterface(sourceFile).GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Undefined)) % 180 != 0;
                            // Orientations of 90 or 270 degrees swap width and height, so size
                            // matches the rotated bitmap that ChangeOrientation produces.
                            System.Drawing.Size size = turned ? new System.Drawing.Size((int)image.GetBitmapInfo().Height, (int)image.GetBitmapInfo().Width) : new System.Drawing.Size((int)image.GetBitmapInfo().Width, (int)image.GetBitmapInfo().Height);

                            // This is the scale factor that fits both bounds. For example, a
                            // decoded 4000x3000 upright image gives min(960/4000, 1600/3000) =
                            // 0.24, so it becomes 960x720. A ratio above 0.9 skips resizing, and
                            // the file is only copied when the paths differ.
                            float maxWidthHeightRatio = Math.Min(maxWidth / size.Width, maxHeight / size.Height);

                            // Create folder if not exists
                            string dir = System.IO.Path.GetDirectoryName(targetFile);
                            if (!System.IO.Directory.Exists(dir))
                                System.IO.Directory.CreateDirectory(dir);

                            // Don't resize if not necessary
                            if (maxWidthHeightRatio > 0.9)
                            {
                                // Just copy file if necessary
                                if (!sourceFile.Equals(targetFile))
                                    System.IO.File.Copy(sourceFile, targetFile, true);
                            }
                            else
                            {
                                // New method to resize and save bitmaps
                                int width = (int)(maxWidthHeightRatio * size.Width);
                                int height = (int)(maxWidthHeightRatio * size.Height);

                                // On success ChangeOrientation recycles image and returns a new
                                // bitmap, which is why the IsRecycled checks guard the later
                                // Recycle calls.
                                Bitmap correctOrientationImage = ChangeOrientation(sourceFile, image);

                                // Resize
                                using (var bitmapScaled = Bitmap.CreateScaledBitmap(correctOrientationImage, width, height, true))
                                {
                                    // Save
                                    using (System.IO.Stream outStream = System.IO.File.Create(targetFile))
                                        await bitmapScaled.CompressAsync(Bitmap.CompressFormat.Jpeg, 100, outStream);

                                    // Clean up
                                    if (bitmapScaled != null && !bitmapScaled.IsRecycled)
                                        bitmapScaled.Recycle();
                                }
                                if (!correctOrientationImage.IsRecycled)
                                    correctOrientationImage.Recycle();
                            }

                            // Clean up
                            if (!image.IsRecycled)
                                image.Recycle();


                            // Success is set for both the copy-only and the resize branches.
                            Result.Status = EnumImageCapturedStatus.Success;
                        }
                        catch (Exception ex)
                        {
                            Result.Status = EnumImageCapturedStatus.Error;
                            // The message joins the localized text, the exception message and its
                            // stack trace, separated by " - ".
                            Result.Error = SiProVen.Current.GetString(Resource.String.imagen_corrupta) + " - " + ex.Message + " - " + ex.StackTrace;
                        }
                    }
                    else
                    {
                        Result.Status = EnumImageCapturedStatus.Error;
                        Result.Error = SiProVen.Current.GetString(Resource.String.imagen_corrupta);
                    }
                }
            }
            else
            {
                Result.Status = EnumImageCapturedStatus.Error;
                Result.Error = SiProVen.Current.GetString(Resource.String.archivo_origen_no_existe);
            }
        }


        /// <summary>
        /// Picks a power of two that keeps both halved dimensions above the requested size. For
        /// example, an 8000x6000 image with reqWidth 960 and reqHeight 1600 has halves of 4000 and
        /// 3000. 3000&gt;1600 and 4000&gt;960 give 2, then 1500 fails the test, so 2 is returned
        /// and the decode is 4000x3000. Images within the bounds get 1.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            int inSampleSize = 1;

            if (height > reqHeight || width > reqWidth)
            {

                // Calculate ratios of height and width to requested height and width
                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);

                // Choose the smallest ratio as inSampleSize value, this will guarantee
                // a final image with both dimensions larger than or equal to the
                // requested height and width.
                while ((halfHeight / inSampleSize) > reqHeight
                        && (halfWidth / inSampleSize) > reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return inSampleSize;
        }

        /// <summary>
        /// The bitmap is always copied through a matrix. It is rotated only when the EXIF tag is
        /// present, and with an identity matrix otherwise.
        /// </summary>
        public static Bitmap ChangeOrientation(string path, Bitmap bitmap)
        {
            //Leer la orientacion de la imagen
            ExifInterface exif = new ExifInterface(path);
            int orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Undefined);
            int rotationAngle = ExifToDegrees(orientation);

            //Si la orientacion es conocida, reorientar
            Matrix matrix = new Matrix();
            if (orientation != (int)Android.Media.Orientation.Undefined)
            {
                matrix.PreRotate(rotationAngle);
            }
            try
            {
                // The input bitmap is recycled only after the rotated copy exists. On any failure,
                // including running out of memory, the original is returned unrotated and not
                // recycled.
                Bitmap bmRotated = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                bitmap.Recycle();
                return bmRotated;
            }
            catch (Java.Lang.OutOfMemoryError out_ex)
            {
                return bitmap;
            }
            catch (Exception ex)
            {
                return bitmap;
            }
        }

        /// <summary>
        /// Only the three plain rotations map to degrees. Every other value, including Normal,
        /// Undefined and the flipped orientations, gives 0.
        /// </summary>
        public static int ExifToDegrees(int exifOrientation)
        {
            if (exifOrientation == (int)Android.Media.Orientation.Rotate90) { return 90; }
            else if (exifOrientation == (int)Android.Media.Orientation.Rotate180) { return 180; }
            else if (exifOrientation == (int)Android.Media.Orientation.Rotate270) { return 270; }
            return 0;
        }

        /// <summary>
        /// Only 90 maps to Rotate90. Every other angle, including 180 and 270, maps to Normal.
        /// </summary>
        public static int GetExifOrientation(int degrees)
        {
            switch (degrees)
            {
                case 90:
                    return (int)Android.Media.Orientation.Rotate90;
                default:
                    return (int)Android.Media.Orientation.Normal;
            }
        }
    }
}
