/*
 * Binds a download-question row made of a single button. A click reports the row's adapter
 * position to the listener passed in. Bind sets the button's label and left icon from the
 * question's filename and from whether DownloadHelper finds that file locally. Toggle turns the
 * button on or off.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Helper;
using SiProVen.Shared.Entities;
using System;
using System.Text;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Download question; the button text shows no file, download, or open depending on whether the
    /// file is already stored locally.
    /// </summary>
    public class DownlableFileHolder : BaseEncuestaHolder
    {
        public Button Action { get; private set; }

        public DownlableFileHolder(View itemView, int activityId, Action<int> listener) : base(itemView, activityId)
        {
            Action = itemView.FindViewById<Button>(Resource.Id.downloadImage);
            Action.Click += delegate
            {
                // AdapterPosition is read when the click happens, so a recycled holder reports its
                // current row rather than the row it was created for.
                listener.Invoke(AdapterPosition);
            };

            Cls_Utils.TintDrawable(Action, Resource.Color.paletteBlue, Cls_Utils.DrawablePosition.Left);
        }

        public override void Toggle(bool state)
        {
            // Enabled and Clickable are set together, so a disabled row both looks disabled and
            // ignores taps.
            Action.Enabled = Action.Clickable = state;
        }

        public void Bind(Activity context, Pregunta pregunta)
        {
            // Without a filename the button icon is removed; the other states use a blue-tinted
            // icon.
            if (string.IsNullOrEmpty(pregunta.filename))
            {
                Action.Text = context.GetString(Resource.String.btn_sin_archivo);
                Action.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
            }
            else if (!DownloadHelper.Exists(pregunta.filename))
            {
                // The local check runs only for a non-empty filename, so a null or empty name
                // never reaches DownloadHelper.
                Action.Text = context.GetString(Resource.String.btn_descargar_x);
                Action.SetCompoundDrawablesWithIntrinsicBounds(Cls_Utils.GetDrawable(ItemView.Context, Resource.Drawable.ic_download, Resource.Color.paletteBlue), null, null, null);
            }
            else
            {
                Action.Text = context.GetString(Resource.String.btn_abrir_x);
                Action.SetCompoundDrawablesWithIntrinsicBounds(Cls_Utils.GetDrawable(ItemView.Context, Resource.Drawable.ic_open, Resource.Color.paletteBlue), null, null, null);
            }
        }
    }
}
