/*
 * Runs the check-in confirmation dialog that requires a photo before its OK button does anything.
 * The Photo button clears any earlier capture and has BaseActivity.ImageIntent build a chooser
 * intent, which comes back through OnChooserReady to be launched. A successful camera result is
 * handed to BitmapWorkerTask while a loader shows; the OnImage and SaveImage paths end in
 * SetImage, and so does a ready path from the publish request. SetImage records FinalPath,
 * previews it and enables OK, which passes FinalPath to OnPhotoTaked. Cancel deletes the capture
 * file and dismisses, and OnDismiss reports to OnClose. Only Open sets mActivity, and without it
 * OnCreate closes the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using Java.IO;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Interface;

namespace SiProven.Droid.PopUp
{
    public class CheckInPhotoDialog : Android.Support.V4.App.DialogFragment, IChoosableImage
    {
        /// <summary>
        /// Set only by Open's initializer; it owns the loader that SetImage, OnImage and SaveImage
        /// hide.
        /// </summary>
        private BaseActivity mActivity;
        /// <summary>
        /// Raised from OnDismiss rather than from the Cancel button, so every dismissal reaches it.
        /// </summary>
        private EventHandler<DialogClickEventArgs> OnClose;
        private Button BtnPhoto;
        private Button Positive, Negative;
        private ImageView Img;
        /// <summary>
        /// Path of the last image handed to SetImage, empty when processing failed; the OK button
        /// sends it as is.
        /// </summary>
        private string FinalPath;
        /// <summary>
        /// Camera target set by OnChooserReady; while non-null a capture file may exist on disk, so
        /// retake and Cancel delete it and reset this to null.
        /// </summary>
        private Android.Net.Uri Output;

        public string PhotoPath { get; set; }
        public EventHandler<CheckInPhotoEventArgs> OnPhotoTaked { get; private set; }
        public File FileUri { get; protected set; }

        public CheckInPhotoDialog(EventHandler<CheckInPhotoEventArgs> photoHandler, EventHandler<DialogClickEventArgs> cancelHandler)
        {
            OnPhotoTaked = photoHandler;
            OnClose = cancelHandler;
        }

        // The fragment manager recreates a shown dialog (rotation, restore) with this constructor;
        // it has lost mActivity, the handlers and Output, so it closes.
        public CheckInPhotoDialog()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Any instance not built by Open has no mActivity and is closed here before its dialog
            // is used.
            if (mActivity == null) DismissAllowingStateLoss();
        }


        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == (int)Result.Ok)
            {
                // SelectPictureRequestCode is the camera/chooser request started by OnChooserReady;
                // PublishImageRequestCode returns a ready path in the "ObleRo_Path" extra.
                if (requestCode == MediaUtils.SelectPictureRequestCode)
                {
                    if (Output != null)
                    {
                        mActivity.ShowLoader(Resource.String.dialog_loading);
                        // The loader shown here is hidden by SetImage, by OnImage, or by
                        // SaveImage's null-bitmap branch.
                        new BitmapWorkerTask(this, Output, FileUri).Execute();
                    }
                    else
                        Cls_Utils.Toast(Activity, Resource.String.error_leer_foto, ToastLength.Long);
                }
                else if (requestCode == MediaUtils.PublishImageRequestCode)
                {
                    // GetStringExtra gives null when the extra is absent, which SetImage treats
                    // like an empty path.
                    var actPath = data.GetStringExtra("ObleRo_Path");
                    SetImage(actPath);
                }
            }
            else if (resultCode == (int)Result.Canceled)
                if (requestCode == MediaUtils.SelectPictureRequestCode)
                    if (Output != null)
                        FileHelper.Delete(Output.Path);
        }

        /// <summary>
        /// Shared end point of every image path: a non-empty path is shown fit-center and enables
        /// OK, an empty one shows an alert and keeps OK disabled, so OK never sends an empty path
        /// it just received.
        /// </summary>
        public void SetImage(string finalPath)
        {
            FinalPath = finalPath;
            if (!string.IsNullOrEmpty(FinalPath))
            {
                Glide.With(Activity)
                    .Load(Cls_Utils.SanitizeFileUrl(FinalPath))
                    .Apply(RequestOptions.FitCenterTransform())
                    .Into(Img);
                Positive.Enabled = true;
            }
            else
            {
                Cls_Utils.SimpleAlert(Activity, "La ruta final de la imagen esta vacía, intenta de nuevo", false, (a, b) => { }, true);
                Positive.Enabled = false;
            }
            mActivity.HideLoader();
        }

        public void OnChooserReady(Intent intent, Android.Net.Uri path, File file)
        {
            Output = path;
            FileUri = file;
            StartActivityForResult(intent, MediaUtils.SelectPictureRequestCode);
        }



        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            OnClose?.Invoke(this, new DialogClickEventArgs(0));
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(Activity).Inflate(Resource.Layout.prev_checkin, null);

            BtnPhoto = view.FindViewById<Button>(Resource.Id.btnPhoto);
            Img = view.FindViewById<ImageView>(Resource.Id.imgPrev);


            BtnPhoto.Click += (object sender, EventArgs e) =>
            {
                // Retake resets the state first: old file deleted, OK disabled and preview reset,
                // so the previous photo cannot be confirmed while a new one is pending.
                if (Output != null)
                {
                    try { System.IO.File.Delete(Output.Path); } catch (Exception) { }
                    Positive.Enabled = false;
                    Img.SetImageResource(Resource.Drawable.default_unset);
                    Output = null;
                }
                BaseActivity.ImageIntent(Activity, OnChooserReady);
            };

            // Requires the host to be CheckInActivity; a blank nombre or sucursal is shown as "-"
            // in the message.
            var activity = ((CheckInActivity)Activity).Item;
            var builder = new AlertDialog.Builder(Activity)
            .SetTitle(Resource.String.confirm_checkin)
            .SetMessage(string.Format(SiProVen.Current.GetString(Resource.String.confirm_actividad), string.IsNullOrWhiteSpace(activity.nombre) ? "-" : activity.nombre, string.IsNullOrWhiteSpace(activity.sucursal) ? "-" : activity.sucursal))
            .SetPositiveButton(SiProVen.Current.GetString(Android.Resource.String.Ok), (a, b) => { })
            .SetNegativeButton(Resource.String.cancel, (a, b) => { })
            .SetCancelable(false)
            .SetView(view)
            .SetIcon(Cls_Utils.GetDrawable(Activity, Resource.Drawable.icon_positions, Resource.Drawable.default_unset));

            var dialog = builder.Create();
            dialog.ShowEvent += (object sender, EventArgs e) =>
            {
                var alert = (AlertDialog)sender;
                Positive = alert.GetButton((int)DialogButtonType.Positive);
                Negative = alert.GetButton((int)DialogButtonType.Negative);

                // Removes AlertDialog's built-in listeners, which would dismiss on any click; the
                // Click handlers added next leave the dialog open.
                Positive.SetOnClickListener(null);
                Negative.SetOnClickListener(null);

                Positive.Click += (object a, EventArgs b) =>
                {
                    // ActivityId is always int.MinValue from here, and the dialog stays open after
                    // the handler runs.
                    OnPhotoTaked?.Invoke(this, new CheckInPhotoEventArgs(FinalPath, int.MinValue));
                };
                Negative.Click += (object element, EventArgs args) =>
                {
                    if (Output != null)
                    {
                        try { System.IO.File.Delete(Output.Path); } catch (Exception) { }
                        Output = null;
                    }
                    // Dismiss runs OnDismiss, which tells OnClose.
                    Dismiss();
                };
                // OK starts disabled and is enabled only by SetImage with a non-empty path.
                Positive.Enabled = false;
            };
            // The fragment's own flag is what Android applies to its dialog.
            Cancelable = false;
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();

            return dialog;
        }

        public static void Open(BaseActivity context, EventHandler<CheckInPhotoEventArgs> photoHandler, EventHandler<DialogClickEventArgs> cancelHandler)
        {
            // mActivity is assigned in the initializer, before Show, so OnCreate sees it.
            new CheckInPhotoDialog(photoHandler, cancelHandler) { mActivity = context }
            .Show(context.SupportFragmentManager, typeof(CheckInPhotoDialog).Name);
        }

        /// <summary>
        /// Success is routed through SetImage; a failure shows result.Error.
        /// </summary>
        public void OnImage(BitmapWorkerTaskResult result)
        {
            if (result.Status == EnumImageCapturedStatus.Success)
                SetImage(result.Path);
            else
                Cls_Utils.SimpleAlert(Activity, result.Error, false, (a, b) => { }, true);
            mActivity.HideLoader();
        }

        /// <summary>
        /// Writes the bitmap as a JPEG at quality 55 to FileUri's path, then hands that path to
        /// SetImage, or an empty string when writing failed.
        /// </summary>
        public void SaveImage(Bitmap bitmap, Android.Net.Uri uri, bool saveImage)
        {
            var quality = 55;
            bool saved = false;
            if (bitmap != null)
            {
                var path = FileUri.AbsolutePath;
                System.IO.FileStream outputStream = null;
                try
                {
                    // OpenWrite does not truncate, so the file is emptied first; otherwise a
                    // smaller JPEG would keep trailing bytes of the old content.
                    System.IO.File.WriteAllText(path, string.Empty);
                    outputStream = System.IO.File.OpenWrite(path);

                    // Compress returns false when it cannot write; an exception also leaves saved
                    // false.
                    saved = bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, outputStream);
                }
                catch { }
                finally
                {
                    try
                    {
                        // Close is wrapped so that no error here escapes, including outputStream
                        // still being null when opening failed.
                        outputStream.Close();
                    }
                    catch { }
                }

                // A failed write becomes an empty path, which makes SetImage alert, disable OK and
                // hide the loader.
                SetImage(saved && !string.IsNullOrEmpty(path) ? path : string.Empty);
            }
            else
            {
                Cls_Utils.SimpleAlert(Activity, "El procesamiento de la imagen no fue correcto, intenta de nuevo", false, (a, b) => { }, true);
                mActivity.HideLoader();
            }
        }




        /// <summary>
        /// Payload for OnPhotoTaked, carrying the confirmed image path and an id.
        /// </summary>
        public class CheckInPhotoEventArgs : EventArgs
        {
            public int ActivityId { get; private set; }
            public string Path { get; private set; }

            public CheckInPhotoEventArgs(string path, int id)
            {
                Path = path;
                ActivityId = id;
            }
        }
    }
}
