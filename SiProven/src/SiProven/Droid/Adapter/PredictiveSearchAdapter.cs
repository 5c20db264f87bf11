using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Holder;
using SiProVen.Shared.Queries;
using Filter = Android.Widget.Filter;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Options of a catalogue question in the predictive search dialog. Each row is a text with a
    /// check when the option is selected; Filter narrows the rows by name, ignoring case and
    /// accents.
    /// </summary>
    public class PredictiveSearchAdapter : RecyclerView.Adapter, IFilterable
    {
        public BaseActivity Context { get; private set; }

        /// <summary>
        /// The rows shown (filtered); Options keeps the full list.
        /// </summary>
        public List<QueryResult> Items { get; private set; }

        public List<QueryResult> Options { get; private set; }

        public bool IsMultiple { get; private set; }

        public Filter Filter { get; private set; }

        public event EventHandler<int> ItemClick;

        public PredictiveSearchAdapter(BaseActivity context, List<QueryResult> items, bool isMultiple)
        {
            Context = context;
            Items = items;
            // Items and Options start as the same list. A filter replaces Items with a new list,
            // so Options stays the full set.
            Options = items;
            IsMultiple = isMultiple;
            Filter = new OptionFilter(this);
        }

        public override int ItemCount => Items?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var text = new TextView(Context, null);
            return new SimpleListItemHolder(text, position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (Items[position] is SimpleListItemListado item)
                (holder as SimpleListItemHolder)?.Bind(item);
        }

        /// <summary>
        /// Lower case without accents, so "Árbol" and "arbol" match.
        /// </summary>
        public static string Normalize(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            var builder = new System.Text.StringBuilder();
            // FormD splits an accented letter into its base letter and a combining mark, and the
            // loop drops the mark: "Á" becomes "A" plus U+0301, then "A".
            foreach (var c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    builder.Append(c);
            }
            // Invariant lower casing gives the same result whatever the device locale.
            return builder.ToString().ToLowerInvariant();
        }

        private class OptionFilter : Filter
        {
            private readonly PredictiveSearchAdapter Adapter;

            public OptionFilter(PredictiveSearchAdapter adapter) : base()
            {
                Adapter = adapter;
            }

            /// <summary>
            /// An empty text gives every option back.
            /// </summary>
            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                // Normalize turns a null constraint into an empty string, so Trim cannot fail.
                // Only the search text is trimmed, not the option names.
                string search = Normalize(constraint?.ToString()).Trim();
                // Options other than SimpleListItemListado match only an empty search.
                var results = Adapter.Options.Where(o => search.Length == 0
                    || (o is SimpleListItemListado item && Normalize(item.nombre).Contains(search))).ToList();

                // FilterResults.Values holds a Java object, so the results cross as a Java array
                // and are turned back in PublishResults.
                returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                returnObj.Count = results.Count;
                return returnObj;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                using (var values = results.Values)
                    Adapter.Items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<QueryResult>()).ToList();
                // After filtering, ItemClick positions index the filtered Items, not Options.
                Adapter.NotifyDataSetChanged();
            }
        }
    }
}
