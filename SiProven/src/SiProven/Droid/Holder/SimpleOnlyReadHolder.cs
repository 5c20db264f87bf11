using Android.App;
using Android.Graphics;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProVen.Shared.Application;
using SiProVen.Shared.Entities;
using System;
using System.Linq;
using static Android.Views.View;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Read-only row showing a question label and its answer text; formula questions are drawn bold
    /// with a dark red label.
    /// </summary>
    public class SimpleOnlyReadHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        private TextView Question { get; set; }
        private TextView Answer { get; set; }

        public SimpleOnlyReadHolder(Android.Views.View itemView,
            Pregunta.Type type) : base(itemView)
        {
            Question = itemView.FindViewById<TextView>(Resource.Id.pregunta);
            Answer = itemView.FindViewById<TextView>(Resource.Id.respBool);

            if(type == Pregunta.Type.Formula)
            {
                Question.SetTextColor(Color.DarkRed);
                Question.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
                Answer.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
            }
        }

        public void BindLabel(Pregunta pregunta)
        {
            Question.Text = pregunta.nombre;
        }

        public void BindSiNo(Activity context, Pregunta pregunta)
        {
            var ans = pregunta.GetAnswer().ParseTo<int?>();
            if (ans != null)
            {
                // Only 1 shows yes; any other parsed integer, e.g. 0 or 2, shows no.
                Answer.Text = ans == 1 ? context.GetString(Resource.String.yes): context.GetString(Resource.String.no);
            }
            else Answer.Text = Respuesta.Empty;
        }

        public void BindDate(Pregunta pregunta)
        {
            try
            {
                // Date answers are stored as "dd-MM-yyyy", or "dd-MM-yyyy HH:mm:ss" for other date
                // kinds; e.g. "05-03-2021" shows as "Fri 5 Mar/2021".
                if (string.IsNullOrEmpty(pregunta.Sender.resp_str))
                {
                    Answer.Text = Respuesta.Empty;
                    return;
                }
                DateTime answer = DateTime.ParseExact(pregunta.Sender.resp_str,
                    pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "dd-MM-yyyy" : "dd-MM-yyyy HH:mm:ss",
                    default);
                Answer.Text = answer.ToString(pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "ddd d MMM/yyyy": "ddd d MMM/yyyy HH:mm tt");
            }
            catch
            {
                // Any text not matching the expected format shows as empty instead of raising.
                Answer.Text = Respuesta.Empty;
            }
        }

        public void Bind(Pregunta pregunta)
        {
            if (pregunta.Sender != default)
            {
                Answer.Text = string.IsNullOrEmpty(pregunta.Sender.resp_str) ?
                    Respuesta.Empty : pregunta.Sender.resp_str;
            }
            else Answer.Text = Respuesta.Empty;
        }

        public void BindList(Pregunta pregunta)
        {
            try
            {
                if (pregunta.IsMultiple)
                {
                    EncuestaAdapter.SetMultipleLabel(Answer, pregunta, pregunta.Sender.resp_str);
                }
                else Answer.Text = RetreaveFromOptions(pregunta);
            }
            catch (Exception)
            {
                Answer.Text = Respuesta.Empty;
            }
        }

        /// <summary>
        /// Maps a stored option id to its option name; a stored value matching no option is shown
        /// as is, and unparsable text gives the empty label.
        /// </summary>
        public string RetreaveFromOptions(Pregunta pregunta)
        {
            try
            {
                int id = int.Parse(pregunta.Sender.resp_str);
                foreach (var op in pregunta.Opciones)
                {
                    if (op.opcion_id == id)
                    {
                        return op.nombre;
                    }
                }
                if (pregunta.Sender != default && !string.IsNullOrEmpty(pregunta.Sender.resp_str))
                {
                    return pregunta.Sender.resp_str;
                }
            }
            catch(Exception e)
            {
                
            }
            return Respuesta.Empty;
        }

        public void BindNumeric(Pregunta pregunta)
        {
            if (pregunta.IsException && pregunta.Opciones != default)
            {
                try
                {
                    // A list question with exactly one option shows that option's name whatever
                    // the stored value is.
                    if (pregunta.Opciones.Count == 1 && pregunta.IsList)
                    {
                        Answer.Text = pregunta.Opciones.First().nombre;
                    }
                    else Answer.Text = RetreaveFromOptions(pregunta);
                }
                catch
                {
                    Answer.Text = Respuesta.Empty;
                }
            }
            else
            {
                try
                {
                    Answer.Text = string.IsNullOrEmpty(pregunta.Sender.resp_str) ?
                        Respuesta.Empty : pregunta.Sender.resp_str;
                }
                catch (Exception e)
                {
                    Answer.Text = Respuesta.Empty;
                }

            }
        }
    }
}
