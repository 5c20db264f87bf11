/*
 * Survey list row for date and date-time questions. A button shows the stored answer in a readable
 * form, and a tap reports the row's position to the listener supplied by the owner, which handles
 * the picking. Toggle turns the button on or off.
 */
using System;
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Application;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class FechaHoraHolder : BaseEncuestaHolder
    {
        private Button btnFecha;

        public FechaHoraHolder(View itemView, int act, Action<int> listener) : base(itemView, act)
        {
            btnFecha = itemView.FindViewById<Button>(Resource.Id.btnFDateHour);
            btnFecha.TintDrawable(Resource.Color.colorPrimaryDark, Cls_Utils.DrawablePosition.Left);
            // AdapterPosition is read when the click happens, not at construction, so a recycled
            // row reports the position of the item it is currently bound to.
            btnFecha.Click += delegate { listener(AdapterPosition); };
        }

        public override void Toggle(bool state)
        {
            btnFecha.Clickable = state;
            btnFecha.Enabled = state;
        }

        internal void Bind(Pregunta pregunta)
        {
            string answer = pregunta.GetAnswer();

            if (!string.IsNullOrEmpty(answer))
            {
                // Stored answers are day-month-year text: only the date for a Fecha question,
                // otherwise date plus 24-hour time, which is shown back in 12-hour form (14:30:00
                // becomes 02:30 PM).
                string format = pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "dd-MM-yyyy" : "dd-MM-yyyy HH:mm:ss";
                // ParseExact throws a FormatException if the stored text does not match the chosen
                // format exactly, and nothing here catches it; a null provider means the current
                // culture.
                DateTime time = DateTime.ParseExact(answer, format, null);
                btnFecha.Text = time.ToString(pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "ddd d MMM/yyyy" : "ddd d MMM/yyyy hh:mm tt");
            }
            else
            {
                btnFecha.Text = Respuesta.Empty;
            }
        }
    }
}
