using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using System;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Photo or signature question; the flag only switches the action icon.
    /// </summary>
    public class FotoHolder : BaseEncuestaHolder
    {
        // De esta forma mapeamos los controles.
        bool IsSignature { get; set; }
        ImageView Preview { get; set; }
        ImageButton Action { get; set; }
        ImageButton BtnEliminar { get; set; }

        public FotoHolder(View itemView, int activityId, bool isSignature, Action<int> listener = null, Action<int> previewListener = null, Action<int> deleteListener = null) : base(itemView, activityId)
        {
            // Aca capturamos la info de los controles.
            IsSignature = isSignature;
            Preview = itemView.FindViewById<ImageView>(Resource.Id.imgPreview);
            Preview.Click += delegate
            {
                // Invocamos la accion enviada como parametro cuando el usuario hace click sobre el control.
                if (previewListener != null) previewListener(AdapterPosition);
            };
            Action = itemView.FindViewById<ImageButton>(Resource.Id.btnAction);
            Action.Click += delegate
            {
                // Invocamos la accion enviada como parametro cuando el usuario hace click sobre el control.
                if (listener != null) listener(AdapterPosition);
            };
            BtnEliminar = itemView.FindViewById<ImageButton>(Resource.Id.deleteButton);
            BtnEliminar.Click += delegate
            {
                // Invocamos la accion enviada como parametro cuando el usuario hace click sobre el control.
                if (deleteListener != null) deleteListener(AdapterPosition);
            };

        }
        public void Bind(Activity context, Pregunta pregunta)
        {
            Action.SetImageResource(IsSignature ? Resource.Drawable.ic_sign : Resource.Drawable.ic_add_photo);

            // With an answer the preview is loaded and delete is shown; without one the preview is
            // reset so recycled rows do not keep an old image.
            if (!string.IsNullOrEmpty(pregunta.Respuesta))
            {
                Glide.With(context)
                .Load(Cls_Utils.SanitizeFileUrl(pregunta.Respuesta))
                .Apply(RequestOptions.FitCenterTransform())
                .Into(Preview);
                BtnEliminar.Visible();
            }
            else
            {
                Preview.SetImageResource(Resource.Color.estandar);
                BtnEliminar.Gone();
            }
        }

        public override void Toggle(bool state)
        {
            Action.Enabled = Action.Clickable = state;
            BtnEliminar.Enabled = BtnEliminar.Clickable = state;
            // A disabled row shows its picture in grayscale instead of hiding it.
            ApplyGrayScale(Preview, state);
        }

        public void ApplyGrayScale(ImageView pImage, bool state)
        {
            // verify if there the current control has a picture
            if (pImage != null && pImage.Drawable != null)
            {
                // Saturation 0 removes all color; clearing the filter restores the original image.
                if (!state)
                {
                    // apply Gray filter
                    var filter = new ColorMatrix();
                    filter.SetSaturation(0.0f);
                    pImage.SetColorFilter(new ColorMatrixColorFilter(filter));
                }
                else
                {
                    // clear the filter and return to its original picture
                    pImage.ClearColorFilter();
                }
            }
        }
    }
}
