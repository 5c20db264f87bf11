using System;
using static Android.Views.View;
using Android.Widget;
using Android.Views;
using static Android.Widget.TextView;
using Android.Content;
using Android.Telephony;
using Java.Lang;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Single text row; the item view itself must be a TextView, otherwise label is null.
    /// </summary>
    public class SingleRowHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        public TextView label { get; private set; }

        public SingleRowHolder(View itemView, Action<int> listener) : base(itemView)
        {
            label = (itemView as TextView);
            itemView.Click += (sender, e) => { if (listener != null) listener(this.AdapterPosition); };
        }
    }
}
