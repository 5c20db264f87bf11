/*
 * Shows a question's name as read-only notice text in a survey list row. The row takes no answer,
 * so Toggle has nothing to enable or disable.
 */
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Application;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class AvisoHolder : BaseEncuestaHolder
    {
        private TextView lblTextoAviso;

        public AvisoHolder(View itemView, int actividad_id) : base(itemView, actividad_id)
        {
            this.lblTextoAviso = itemView.FindViewById<TextView>(Resource.Id.lblTextoAviso);
        }

        public override void Toggle(bool state) { }

        internal void Bind(Pregunta pregunta)
        {
            // Only the question name is shown; no answer is read from or written to the question.
            lblTextoAviso.Text = pregunta.nombre;
        }
    }
}
