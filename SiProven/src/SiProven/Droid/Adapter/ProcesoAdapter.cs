using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Rows of the visit's process list: name, kind and state, and a completion icon.
    /// </summary>
    public class ProcesoAdapter : RecyclerView.Adapter
    {
        private readonly Context Context;

        public List<ProcesoTareaActivity.ProcesoItem> Items { get; private set; }

        public event EventHandler<int> ItemClick;

        public ProcesoAdapter(Context context, List<ProcesoTareaActivity.ProcesoItem> items)
        {
            Context = context;
            Items = items;
        }

        /// <summary>
        /// A null Items list shows no rows.
        /// </summary>
        public override int ItemCount => Items == null ? 0 : Items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(Context).Inflate(Resource.Layout.cell_proceso, parent, false);
            return new ProcesoHolder(view, position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Items[position];
            // This adapter creates only ProcesoHolder, so the cast is not checked for null.
            var procesoHolder = holder as ProcesoHolder;

            procesoHolder.Nombre.Text = item.Nombre;

            // The detail line adds the obligatory and template marks when they apply and always
            // ends with the state. An obligatory, complete process reads as those two strings
            // joined by " · ".
            var detalle = new List<string>();
            if (item.Proceso.IsObligatorio)
                detalle.Add(Context.GetString(Resource.String.proceso_obligatorio));
            if (item.IsPlantilla)
                detalle.Add(Context.GetString(Resource.String.proceso_plantilla));
            detalle.Add(Context.GetString(item.IsComplete ? Resource.String.proceso_completo : Resource.String.proceso_pendiente));
            procesoHolder.Detalle.Text = string.Join(" · ", detalle);

            // The icon follows the same IsComplete flag as the state text.
            procesoHolder.Estado.SetImageResource(item.IsComplete ? Resource.Drawable.check : Resource.Drawable.incomplete_circle);
        }

        private class ProcesoHolder : RecyclerView.ViewHolder
        {
            public TextView Nombre { get; private set; }
            public TextView Detalle { get; private set; }
            public ImageView Estado { get; private set; }

            public ProcesoHolder(View itemView, Action<int> listener) : base(itemView)
            {
                Nombre = itemView.FindViewById<TextView>(Resource.Id.txtProcesoNombre);
                Detalle = itemView.FindViewById<TextView>(Resource.Id.txtProcesoDetalle);
                Estado = itemView.FindViewById<ImageView>(Resource.Id.imgProcesoEstado);
                // AdapterPosition is read at tap time, so a recycled row reports its current
                // position. It is -1 while the row has none.
                itemView.Click += delegate { listener(AdapterPosition); };
            }
        }
    }
}
