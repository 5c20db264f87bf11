/*
 * Binds a survey row that takes either an image or an attached file, chosen once by isSelector.
 * Taps on the preview, the action button and the delete link go to optional callbacks with the
 * row's adapter position. Bind shows the answer as a Glide-loaded picture, a red-tinted file-type
 * icon or an empty placeholder, then sets the file name and shows or hides delete. HideControls
 * and Toggle adjust the controls for read-only or disabled states.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using SiProven.Droid.Adapter;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using System;
using System.Text;
using Console = System.Console;

namespace SiProven.Droid.Holder
{
    public class SubirArchivoHolder : BaseEncuestaHolder
    {
        public ImageView Preview { get; private set; }

        public ImageButton Action { get; private set; }

        public TextView BtnEliminar { get; private set; }

        public TextView Filename { get; private set; }

        public string Url { get; set; }
        public bool IsImageSelector { get; private set; }


        public SubirArchivoHolder(View itemView, int activityId,
            bool isSelector, Action<int> actionListener = null,
            Action<int> previewListener = null, Action<int> eliminarListener= null) 
            : base(itemView, activityId)
        {
            IsImageSelector = isSelector;

            Filename = itemView.FindViewById<TextView>(Resource.Id.txtFilename);

            Preview = itemView.FindViewById<ImageView>(Resource.Id.imgPreview);
            Preview.Click += delegate
            {
                previewListener?.Invoke(AdapterPosition);
            };

            Action = itemView.FindViewById<ImageButton>(Resource.Id.btnAction);
            Action.SetImageResource(IsImageSelector ? Resource.Drawable.ic_add_photo_gray : Resource.Drawable.ic_plus);
            Action.Click += delegate
            {
                actionListener?.Invoke(AdapterPosition);
            };

            BtnEliminar = itemView.FindViewById<TextView>(Resource.Id.deleteButton);
            // The delete control is a TextView whose text differs between image and file mode.
            // LinkMovementMethod lets link spans in that text react to touch.
            BtnEliminar.Text = SiProVen.Current.GetString(IsImageSelector ? Resource.String.minus_crear_imagen: Resource.String.btnBorrarFecha);
            BtnEliminar.MovementMethod = LinkMovementMethod.Instance;
            BtnEliminar.Click += delegate
            {
                eliminarListener?.Invoke(AdapterPosition);
            };
        }

        /// <summary>
        /// Metodo para Ocultar Controles de la Activity en Modo Solo Lectura
        /// </summary>
        public void HideControls()
        {
            if (BtnEliminar != null) BtnEliminar.Gone();

            if (Action != null) Action.Gone();
        }
        public void Bind(Activity context, Pregunta pregunta, bool isReadOnly)
        {
            // Bind resets the action icon each time, using ic_plus_square in file mode rather than
            // the ic_plus set by the constructor.
            Action.SetImageResource(IsImageSelector ? Resource.Drawable.ic_add_photo_gray : Resource.Drawable.ic_plus_square);

            // Whether an answer exists is decided by GetAnswer(), while pictures are loaded from
            // Respuesta.
            if (!string.IsNullOrEmpty(pregunta.GetAnswer()))
            {
                if (IsImageSelector)
                {
                    if (!isReadOnly) Preview.ClearColorFilter();

                    Glide.With(context)
                    .Load(Cls_Utils.SanitizeFileUrl(pregunta.Respuesta))
                    .Apply(RequestOptions.FitCenterTransform())
                    .Into(Preview);
                }
                else
                    #region resolver protocolo
                {
                    int icon = ArchivosAdapter.ResolveExtensionIcon(pregunta.GetAnswer());
                    // When ResolveExtensionIcon returns the photo icon, the file is loaded as a
                    // picture. Any other icon is shown tinted red and centred inside the preview.
                    if (icon == Resource.Drawable.ic_add_photo_gray)
                    {
                        Preview.ClearColorFilter();
                        Glide.With(context)
                                .Load(Cls_Utils.SanitizeFileUrl(pregunta.Respuesta))
                                .Apply(RequestOptions.FitCenterTransform())
                                .Into(Preview);
                    }
                    else
                    {
                        Preview.SetColorFilter(Color.Red, PorterDuff.Mode.SrcIn);
                        Preview.SetScaleType(ImageView.ScaleType.CenterInside);
                        Preview.SetImageResource(icon);
                    }
                }
                #endregion
                // Only the last path part is shown, so "/docs/informe.pdf" becomes "informe.pdf".
                Filename.Text = System.IO.Path.GetFileName(pregunta.GetAnswer());
                // In read-only mode, Bind leaves the delete control's visibility unchanged.
                if (!isReadOnly) BtnEliminar.Visible();
            }
            else {
                // Clearing the filter stops a red file tint from a recycled row from carrying over
                // to the placeholder.
                Preview.ClearColorFilter();
                Preview.SetImageResource(Resource.Color.estandar);
                if (!isReadOnly) BtnEliminar.Gone();
                Filename.Text = string.Empty;
            }
        }

        /// <summary>
        /// Besides the action and delete controls, this also stops preview taps from reaching
        /// previewListener.
        /// </summary>
        public override void Toggle(bool state)
        {
            Action.Enabled = Action.Clickable = state;
            BtnEliminar.Enabled = BtnEliminar.Clickable = state;
            Preview.Clickable = state;
        }
    }
}
