using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Holder;
using SiProVen.Shared.Queries;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Flat list of points of sale (rows of QueryDispatcher.PDVS as ActividadListado). It reuses
    /// the activity row and ActivityFilter, which keeps the list flat for this adapter.
    /// </summary>
    public class PDVAdapter : ActivityAdapter
    {
        public PDVAdapter(Context context, List<QueryResult> items) : base(context, items, false)
        {
        }

        /// <summary>
        /// Shows the branch, the chain and the street; the visit markers do not apply to a point
        /// of sale.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Items[position] as ActividadListado;
            var _holder = holder as ActividadHolder;
            if (item == null || _holder == null)
            {
                base.OnBindViewHolder(holder, position);
                return;
            }

            _holder.IsForceScreen = false;
            _holder.title.Text = string.IsNullOrEmpty(item.sucursal) ? "-" : item.sucursal;
            _holder.procesoName.Text = item.nombre;
            _holder.procesoAddress.Text = string.IsNullOrEmpty(item.descripcion) ? item.calle : string.Format("{0} ({1})", item.calle, item.descripcion);
            Cls_Utils.Gone(_holder.cuadrilla);
            Cls_Utils.Gone(_holder.marked);
            Cls_Utils.Gone(_holder.uploaded);
            Cls_Utils.Gone(_holder.actMarker);
        }
    }
}
