// Stand-in for the Android host (Android.Widget adapters, Filter, AdapterView, ListView, Spinner): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial interface IAdapter : IJavaObject
    {
        int Count { get; }

        bool HasStableIds { get; }

        bool IsEmpty { get; }

        int ViewTypeCount { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        int GetItemViewType(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();

        bool IsEnabled(int position);
    }

    public partial interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Raised by NotifyDataSetChanged; the list views showing this adapter rebuild their rows.</summary>
        internal event Action StandInChanged;

        public abstract int Count { get; }

        public virtual bool HasStableIds => false;

        public virtual bool IsEmpty => Count == 0;

        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public virtual int GetItemViewType(int position)
        {
            return 0;
        }

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool AreAllItemsEnabled()
        {
            return true;
        }

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        public virtual void NotifyDataSetChanged()
        {
            StandInChanged?.Invoke();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            StandInChanged?.Invoke();
        }
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return this[position] as Java.Lang.Object;
        }
    }

    /// <summary>Rows are TextViews showing each item's ToString() (the resource layout when the inflater can build it).</summary>
    public partial class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly int resource;
        private readonly int textViewResourceId;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId)
        {
            Context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
        }

        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        /// <summary>The items, in order.</summary>
        public List<object> StandInItems { get; } = new List<object>();

        /// <summary>
        /// This stub returns null, unlike Android's ArrayAdapter, which returns a filter that
        /// narrows the items by their text.
        /// </summary>
        public virtual Filter Filter => null;

        public override int Count => StandInItems.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            object item = StandInItems[position];
            return item as Java.Lang.Object ?? (item == null ? null : new Java.Lang.String(item.ToString()));
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The resource is ignored here, unlike Android, which uses it to build the drop-down rows.
        /// </summary>
        public void SetDropDownViewResource(int resource)
        {
        }

        public void Clear()
        {
            StandInItems.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Android throws when the inflated row is not a TextView and no text view id is given.
        /// This stub searches the row for its first TextView instead, and falls back to a bare
        /// TextView when inflation fails.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                try
                {
                    view = resource != 0 ? LayoutInflater.From(Context).Inflate(resource, parent, false) : null;
                }
                catch (Exception)
                {
                    view = null;
                }
                view ??= new TextView(Context);
            }
            TextView text = view as TextView;
            if (text == null)
            {
                text = textViewResourceId != 0 ? view.FindViewById<TextView>(textViewResourceId) : StandInFirstText(view);
            }
            if (text != null)
            {
                text.Text = StandInItems[position]?.ToString() ?? string.Empty;
            }
            return view;
        }

        private static TextView StandInFirstText(View view)
        {
            if (view is TextView text)
            {
                return text;
            }
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var found = StandInFirstText(group.GetChildAt(i));
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId)
        {
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId)
        {
            AddAll(objects);
        }

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId)
        {
            AddAll(objects);
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId)
        {
            AddAll(objects);
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId)
        {
            AddAll(objects);
        }

        protected ArrayAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void AddAll(IEnumerable<T> objects)
        {
            if (objects != null)
            {
                StandInItems.AddRange(objects.Cast<object>());
            }
        }

        public new T GetItem(int position)
        {
            return (T)StandInItems[position];
        }

        public void Add(T item)
        {
            StandInItems.Add(item);
            NotifyDataSetChanged();
        }

        public void Insert(T item, int index)
        {
            StandInItems.Insert(index, item);
            NotifyDataSetChanged();
        }

        public void Remove(T item)
        {
            StandInItems.Remove(item);
            NotifyDataSetChanged();
        }

        public int GetPosition(T item)
        {
            return StandInItems.IndexOf(item);
        }
    }

    /// <summary>InvokeFilter runs PerformFiltering then PublishResults at once, on the calling thread.</summary>
    public abstract partial class Filter : Java.Lang.Object
    {
        protected Filter()
        {
        }

        protected Filter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public void InvokeFilter(string constraint)
        {
            InvokeFilter(constraint == null ? null : new Android.Text.SpannableString(constraint));
        }

        /// <summary>
        /// Android runs the filtering on a worker thread and publishes the results later on the UI
        /// thread. This stub does both at once, on the caller's thread.
        /// </summary>
        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            var results = PerformFiltering(constraint);
            PublishResults(constraint, results ?? new FilterResults());
        }

        public partial class FilterResults : Java.Lang.Object
        {
            public FilterResults()
            {
            }

            protected FilterResults(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public int Count { get; set; }

            public Java.Lang.Object Values { get; set; }
        }
    }

    /// <summary>Builds one row view per adapter item into StandInRows (and as its children).</summary>
    public abstract partial class AdapterView : ViewGroup
    {
        private IOnItemClickListener itemClickListener;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The row views, one per adapter position.</summary>
        public List<View> StandInRows { get; } = new List<View>();

        internal abstract IAdapter StandInAdapter { get; }

        public int Count => StandInAdapter?.Count ?? 0;

        public int SelectedItemPosition { get; protected set; } = -1;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? StandInAdapter.GetItem(SelectedItemPosition) : null;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public void SetOnItemClickListener(IOnItemClickListener listener)
        {
            itemClickListener = listener;
        }

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            return StandInAdapter?.GetItem(position);
        }

        /// <summary>
        /// Without an adapter this stub returns -1, unlike Android, which returns Long.MIN_VALUE.
        /// </summary>
        public long GetItemIdAtPosition(int position)
        {
            return StandInAdapter?.GetItemId(position) ?? -1;
        }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (itemClickListener != null)
            {
                itemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        /// <summary>A tap on row <paramref name="position"/>.</summary>
        public bool StandInItemClick(int position)
        {
            if (position < 0 || position >= StandInRows.Count)
            {
                return false;
            }
            return PerformItemClick(StandInRows[position], position, GetItemIdAtPosition(position));
        }

        /// <summary>A long press on row <paramref name="position"/>.</summary>
        public bool StandInItemLongClick(int position)
        {
            if (position < 0 || position >= StandInRows.Count || ItemLongClick == null)
            {
                return false;
            }
            var args = new ItemLongClickEventArgs(true, this, StandInRows[position], position, GetItemIdAtPosition(position));
            ItemLongClick(this, args);
            return args.Handled;
        }

        /// <summary>Selects row <paramref name="position"/> (raises ItemSelected, or NothingSelected for -1).</summary>
        public void StandInSelect(int position)
        {
            if (position == SelectedItemPosition)
            {
                return;
            }
            SelectedItemPosition = position;
            if (position < 0)
            {
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            }
            else
            {
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, position < StandInRows.Count ? StandInRows[position] : null, position, GetItemIdAtPosition(position)));
            }
        }

        internal void StandInAttach(IAdapter old, IAdapter adapter)
        {
            if (old is BaseAdapter oldBase)
            {
                oldBase.StandInChanged -= StandInRebuild;
            }
            if (adapter is BaseAdapter newBase)
            {
                newBase.StandInChanged += StandInRebuild;
            }
            StandInRebuild();
        }

        /// <summary>
        /// Every row is built at once, unlike Android's list views, which build only the visible
        /// rows.
        /// </summary>
        internal void StandInRebuild()
        {
            var old = new List<View>(StandInRows);
            StandInRows.Clear();
            RemoveAllViews();
            var adapter = StandInAdapter;
            int count = adapter?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                View convert = i < old.Count && adapter.ViewTypeCount <= 1 ? old[i] : null;
                View row = adapter.GetView(i, convert, this) ?? new View(Context);
                if (row.Parent is ViewGroup parent)
                {
                    parent.RemoveView(row);
                }
                StandInRows.Add(row);
                AddView(row);
            }
        }

        public partial interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public partial class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public partial class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; private set; }
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        private T adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual T Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                var old = adapter;
                adapter = value;
                StandInAttach(old, value);
            }
        }

        internal override IAdapter StandInAdapter => adapter;
    }

    public abstract partial class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ChoiceMode ChoiceMode { get; set; }

        /// <summary>
        /// This stub does nothing here, unlike Android, which scrolls the list.
        /// </summary>
        public void SmoothScrollToPosition(int position)
        {
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }

    public partial class ListView : AbsListView
    {
        private readonly HashSet<int> checkedPositions = new HashSet<int>();

        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }

        public int DividerHeight { get; set; }

        public bool IsItemChecked(int position)
        {
            return checkedPositions.Contains(position);
        }

        /// <summary>
        /// Android ignores this call when ChoiceMode is None. This stub records the check in every
        /// mode.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.Single && value)
            {
                checkedPositions.Clear();
            }
            if (value)
            {
                checkedPositions.Add(position);
            }
            else
            {
                checkedPositions.Remove(position);
            }
        }

        /// <summary>
        /// This stub does nothing here, unlike Android, which selects and scrolls to the row.
        /// </summary>
        public void SetSelection(int position)
        {
        }
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ISpinnerAdapter Adapter
        {
            get
            {
                return base.Adapter;
            }
            set
            {
                base.Adapter = value;
                if (value != null && value.Count > 0 && SelectedItemPosition < 0)
                {
                    // Android selects the first item when an adapter is set (ItemSelected follows on layout).
                    Android.StandIn.Phone.Post(() =>
                    {
                        if (SelectedItemPosition < 0 && Count > 0)
                        {
                            StandInSelect(0);
                        }
                    });
                }
            }
        }

        public void SetSelection(int position)
        {
            StandInSelect(position);
        }

        public void SetSelection(int position, bool animate)
        {
            StandInSelect(position);
        }
    }

    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Prompt { get; set; }
    }
}
