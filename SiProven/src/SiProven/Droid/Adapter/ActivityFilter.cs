/*
 * Filters the activities an ActivityAdapter shows. PerformFiltering matches search words against
 * the full list, and PublishResults installs the matches in the adapter and redraws it. Results
 * pass between the two steps as Java objects, made with ToJavaObject and turned back with
 * ToNetObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using SiProVen.Shared.Queries;
using SiProven.Droid.FrameWork;
using Exception = System.Exception;

namespace SiProven.Droid.Adapter
{
    public class ActivityFilter : Filter
    {
        private readonly ActivityAdapter Adapter;

        public ActivityFilter(ActivityAdapter adapter) : base()
        {
            Adapter = adapter;
        }

        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            var returnObj = new FilterResults();
            var results = new List<QueryResult>();
            // The first run keeps the current Items as the full list, so later queries search it
            // instead of the previous filtered result.
            if (Adapter.AllItems == null)
                Adapter.AllItems = Adapter.Items;

            // A null constraint resets the list, as an empty one does.
            if (constraint == null) constraint = new Java.Lang.String(string.Empty);

            if (Adapter.AllItems != null && Adapter.AllItems.Any())
            {
                string[] tokens;

                // An empty search splits into one empty word, and every non-empty search text
                // contains that. So an empty search returns all activities that have search text.
                string searchValue = constraint.ToString();

                try { tokens = searchValue.Split(' '); }
                catch { tokens = null; }

                // Every space-separated word must occur in item.search, ignoring case, or in the
                // activity id. For example, "norte 42" keeps an item whose search text holds
                // "norte" and whose id is 142. Header rows and items without search text are
                // always dropped.
                results.AddRange(Adapter.AllItems.Where(element =>
                {
                    if (element is ActividadListado)
                    {
                        var item = element as ActividadListado;
                        if (tokens == null) return false;

                        if (!string.IsNullOrEmpty(item.search))
                        {
                            bool allTokensMatch = true;
                            foreach (string key in tokens)
                            {
                                allTokensMatch &= (item.search.Contains(key, StringComparison.InvariantCultureIgnoreCase) || item.actividad_id.ToString().Contains(key));
                            }
                            return allTokensMatch;
                        }
                    }
                    return false;
                }));
            }

            returnObj.Values = FromArray(results.Select(r => r.ToJavaObject()).ToArray());
            returnObj.Count = results.Count;

            constraint.Dispose();

            return returnObj;
        }

        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
            using (var values = results.Values)
                if (Adapter is PDVAdapter)
                    Adapter.Items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<QueryResult>()).ToList();
                else
                    Adapter.Items = ActivityAdapter.GroupByDate(values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<QueryResult>()).ToList());

            Adapter.NotifyDataSetChanged();

            // Let the garbage collector do its work thank you
            constraint?.Dispose();
            results.Dispose();
        }


    }
}
