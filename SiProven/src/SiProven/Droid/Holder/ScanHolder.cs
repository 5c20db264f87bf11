/*
 * Shows a scan button for a barcode question and reports taps with the row's adapter position.
 */
using System;
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class ScanHolder : BaseEncuestaHolder
    {
        Button btnScan;

        public ScanHolder(View itemView, int actividad_id,  Action<int> clickListener) : base(itemView, actividad_id)
        {
            btnScan = itemView.FindViewById<Button>(Resource.Id.txtBarCode);
            Cls_Utils.TintDrawable(btnScan, Resource.Color.paletteBlue, Cls_Utils.DrawablePosition.Left);

            btnScan.Click += delegate
            {
                // clickListener is required, because a null one makes a tap throw.
                clickListener.Invoke(AdapterPosition);
            };
        }

        public override void Toggle(bool state)
        {
            btnScan.Enabled = btnScan.Clickable = state;
        }

        /// <summary>
        /// The button text prefers the sender's resp_str, then the stored Respuesta, and falls back
        /// to the scan prompt when both are empty, so a recycled button never keeps an old code.
        /// </summary>
        internal void Bind(Pregunta pregunta)
        {
            if (pregunta.Sender != null && !string.IsNullOrEmpty(pregunta.Sender.resp_str)){
                btnScan.Text = pregunta.Sender.resp_str;
            }else
            if (!string.IsNullOrEmpty(pregunta.Respuesta))
            {
                btnScan.Text = pregunta.Respuesta;
            }
            else
            {
                btnScan.Text = ItemView.Context.GetString(Resource.String.escanear_codigo);
            }
        }
    }
}
