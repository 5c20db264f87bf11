/*
 * Base for survey question rows. It keeps the activity id and the shared label, error and required
 * views, and offers binding helpers that subclasses call from their own bind code, while each
 * subclass defines Toggle for its own input controls. Label, Required and LabelError are checked
 * for null before use, so layouts may leave them out. Error is used without a check, so any layout
 * bound through BindError needs that view.
 */
using Android.Appwidget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProVen.Shared.Application;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using System;

namespace SiProven.Droid.Holder
{
    public abstract class BaseEncuestaHolder : RecyclerView.ViewHolder
    {
        public int ActivityId { get; private set; }
        public TextView Label { get; private set; }
        public TextView LabelError { get; private set; }
        public ImageView Error { get; private set; }
        public ImageView Required { get; private set; }

        public BaseEncuestaHolder(View itemView, int activityId) : base(itemView)
        {
            ActivityId = activityId;
            Label = itemView.FindViewById<TextView>(Resource.Id.txt_etiqueta);
            Error = itemView.FindViewById<ImageView>(Resource.Id.error);
            Required = itemView.FindViewById<ImageView>(Resource.Id.obligatorio);
            LabelError = itemView.FindViewById<TextView>(Resource.Id.txtLabelError);
        }
        public abstract void Toggle(bool state);

        public void BindRequired(Pregunta pregunta)
        {
            if (Required == null) return;

            if(pregunta.IsObligatorio)
                Required.Visible();
            else
                Required.Gone();
        }

        /// <summary>
        /// Shows the error icon and, when present, the ErrorString text. Otherwise it hides both
        /// and empties the text, so a recycled row does not keep an earlier message.
        /// </summary>
        public virtual void BindError(Pregunta pregunta)
        {
            if (pregunta.IsError)
            {
                Error.Visible();
                if (LabelError != null)
                {
                    LabelError.Visible();
                    LabelError.Text = pregunta.ErrorString;
                }
            }
            else
            {
                Error.Gone();
                if (LabelError != null)
                {
                    LabelError.Gone();
                    LabelError.Text = string.Empty;
                }
            }
        }

        public void BindLabel(Pregunta pregunta)
        {
            if (Label != null)
            {
                // Numeric questions append the nullable range. List, gallery and catalogue
                // questions append Min and Máx parts only for bounds that parse to a nonzero int;
                // for example, nombre Fotos with rango_del 2 and rango_al 0 gives "Fotos, Min 2".
                switch (pregunta.TipoRespuesta)
                {
                    case Pregunta.Type.Numerico:
                        Label.Text = string.Format("{0} {1}", pregunta.nombre, GetRangoLabel(pregunta));
                        break;
                    case Pregunta.Type.ListaDesplegable:
                    case Pregunta.Type.ListaDesplegablePredictiva:
                    case Pregunta.Type.Galeria:
                    case Pregunta.Type.Catalogo:
                        Label.Text = string.Format("{0}{1}{2}", pregunta.nombre,
                            Cls_Utilities.ParseTo<int>(pregunta.rango_del) != 0 ? string.Format(", Min {0}", pregunta.rango_del) : string.Empty,
                            Cls_Utilities.ParseTo<int>(pregunta.rango_al) != 0 ? string.Format(", Máx {0}", pregunta.rango_al) : string.Empty);
                        break;
                    default:
                        Label.Text = pregunta.nombre;
                        break;
                }
            }
        }

        public void BindOnlyLabel(Pregunta pregunta)
        {
            if (Label != null)
            {
                Label.Text = pregunta.nombre;
            }
        }

        /// <summary>
        /// Builds the numeric range suffix: both bounds give "(1 - 10)", only rango_al 5 gives "Max
        /// 5" and only rango_del 3 gives "Min 3". Neither gives an empty string, which leaves a
        /// trailing space after the name in BindLabel.
        /// </summary>
        private object GetRangoLabel(Pregunta pregunta)
        {
            var rango = pregunta.rango_del.HasValue ? pregunta.rango_del.ToString() : string.Empty;
            if (pregunta.rango_al.HasValue)
            {
                rango = string.IsNullOrEmpty(rango) ? string.Format("Max {0}", pregunta.rango_al) : string.Format("({0} - {1})", rango, pregunta.rango_al);
            }
            else
            {
                rango = string.IsNullOrEmpty(rango) ? string.Empty : string.Format("Min {0}", rango);
            }
            return rango;
        }
    }

}
