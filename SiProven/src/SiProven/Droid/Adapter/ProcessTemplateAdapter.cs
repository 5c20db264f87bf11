using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Holder;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Templates a process can be saved as, under separator rows (the visit, then each task of
    /// the same client and point of sale). Only template rows raise ItemClick.
    /// </summary>
    public class ProcessTemplateAdapter : RecyclerView.Adapter
    {
        private const int HeaderRow = 0;
        private const int TemplateRow = 1;

        private readonly Context Context;

        public List<QueryResult> Items { get; private set; }

        public event EventHandler<int> ItemClick;

        public ProcessTemplateAdapter(Context context, List<QueryResult> items)
        {
            Context = context;
            Items = items;
        }

        public override int ItemCount => Items?.Count ?? 0;

        /// <summary>
        /// Anything that is not a ProcesoPDV, DateHeader included, is a header row.
        /// </summary>
        public override int GetItemViewType(int position) => Items[position] is ProcesoPDV ? TemplateRow : HeaderRow;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == HeaderRow)
                return new SeparatorHolder(LayoutInflater.From(Context).Inflate(Resource.Layout.cell_separator, parent, false), 0);

            // Only template rows get a click listener, so headers never raise ItemClick. The
            // position counts the header rows too.
            return new SimpleListItemHolder(new TextView(Context, null), position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Binding branches on the same type test GetItemViewType used to pick the holder, so
            // item and holder agree.
            if (Items[position] is ProcesoPDV proceso)
            {
                (holder as SimpleListItemHolder)?.BindProcessTemplate(Context, proceso);
            }
            else if (Items[position] is DateHeader header && holder is SeparatorHolder separator)
            {
                separator.Label.Text = header.Time;
            }
        }
    }
}
