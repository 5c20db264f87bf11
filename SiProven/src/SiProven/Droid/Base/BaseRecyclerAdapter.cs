using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using SiProVen.Shared.Queries;

namespace SiProven.Droid.Base
{
    /// <summary>
    /// Base of the list adapters over QueryResult rows (headers and items). Subclasses create and
    /// bind the rows and pass OnClick / OnMarkItemClick to their holders.
    /// </summary>
    public abstract class BaseRecyclerAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Row kinds, used as view types.
        /// </summary>
        public enum Type
        {
            HeaderRow,
            ActivityRow
        }

        protected Context context;

        public List<QueryResult> Items { get; set; }

        public event EventHandler<int> ItemClick;

        public event EventHandler<int> MarkItemClick;

        protected BaseRecyclerAdapter(Context context, List<QueryResult> items)
        {
            this.context = context;
            Items = items;
        }

        public override int ItemCount => Items?.Count ?? 0;

        protected void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        protected void OnMarkItemClick(int position)
        {
            MarkItemClick?.Invoke(this, position);
        }
    }
}
