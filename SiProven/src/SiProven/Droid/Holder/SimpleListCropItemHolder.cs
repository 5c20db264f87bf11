/*
 * Binds a list item with a name and a check icon that is shown only for selected items. Taps
 * report the adapter position when a listener is given.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using SiProen = SiProVen.Shared;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Queries;

namespace SiProven.Droid.Holder
{
    public class SimpleListCropItemHolder : RecyclerView.ViewHolder
    {
        public TextView Text { get; set; }
        public ImageView Icon { get; private set; }

        public SimpleListCropItemHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Text = itemView.FindViewById<TextView>(Resource.Id.texto);
            Icon = itemView.FindViewById<ImageView>(Resource.Id.check);
            Cls_Utils.EnableAnimateVisibility(Icon);
            // With a null listener, the row gets no click handler from this holder.
            if (listener != null)
            {
                itemView.Click += delegate
                {
                    listener.Invoke(AdapterPosition);
                };
            }
        }
        public void Bind(SimpleListItemListado item)
        {
            Text.Text = item.nombre;
            // Both branches are needed because a recycled holder keeps the icon state of its
            // previous item.
            if (item.seleccionado)
            {
                Icon.Visible();
            }
            else
            {
                Icon.Gone();
            }
        }
    }
}
