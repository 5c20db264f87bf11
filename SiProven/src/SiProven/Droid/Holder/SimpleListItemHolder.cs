/*
 * Binds a plain TextView row, either as a selectable list item with a trailing green check or as a
 * process template name with a text appearance.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProVen.Shared.Queries;
using System;
using SiProen = SiProVen.Shared;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class SimpleListItemHolder : RecyclerView.ViewHolder
    {
        public TextView Text { get; private set; }

        public SimpleListItemHolder(View itemView, Action<int> listener) : base(itemView)
        {
            // The item view must itself be a TextView, since any other view makes Text null and
            // the Click subscription throw.
            Text = itemView as TextView;
            Text.Click += delegate
            {
                listener.Invoke(AdapterPosition);
            };
        }
        public void Bind(SimpleListItemListado item)
        {
            Text.Text = item.nombre;
            // Passing null as the end drawable when the item is not selected clears a check left
            // over from a recycled row.
            Text.SetCompoundDrawablesWithIntrinsicBounds(null,null, 
                item.seleccionado ? Cls_Utils.GetDrawable(ItemView.Context, Resource.Drawable.ic_check, Resource.Color.green) : null, null);
        }

        public void BindProcessTemplate(Android.Content.Context _context, ProcesoPDV _proceso)
        {
            Text.Text = _proceso.nombre;
            Cls_Utils.SetAppearance(Text, _context, Android.Resource.Style.TextAppearanceMediumInverse);
        }
    }
}
