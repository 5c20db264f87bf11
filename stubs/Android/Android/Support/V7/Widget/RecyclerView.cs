// Stand-in for the Android host (Android.Support.V7.Widget.RecyclerView and its adapter, holders, decorations, layout managers): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    /// <summary>
    /// Shows every adapter row: after SetAdapter and each change notification it rebuilds its rows
    /// (ItemCount, GetItemViewType, OnCreateViewHolder, OnBindViewHolder) into StandInRows, reusing
    /// holders of the same view type as Android's recycler does. The row views are its children.
    /// </summary>
    public partial class RecyclerView : ViewGroup
    {
        private Adapter adapter;
        private LayoutManager layoutManager;
        private ItemAnimator itemAnimator = new DefaultItemAnimator();
        private readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        private bool rebuilding;
        private bool rebuildAgain;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The row holders, one per adapter position (null where OnCreateViewHolder returned null).</summary>
        public List<ViewHolder> StandInRows { get; } = new List<ViewHolder>();

        /// <summary>The position last scrolled to with ScrollToPosition / SmoothScrollToPosition.</summary>
        public int StandInScrollPosition { get; private set; }

        public bool HasFixedSize { get; set; }

        public bool NestedScrollingEnabled { get; set; } = true;

        public IList<ItemDecoration> StandInDecorations => decorations;

        public Adapter GetAdapter()
        {
            return adapter;
        }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.StandInDetach(this);
            }
            this.adapter = adapter;
            StandInClear();
            if (adapter != null)
            {
                adapter.StandInAttach(this);
                adapter.OnAttachedToRecyclerView(this);
            }
            StandInRebuild();
        }

        public void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            // The flag is ignored; this always acts as SetAdapter.
            SetAdapter(adapter);
        }

        public LayoutManager GetLayoutManager()
        {
            return layoutManager;
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            // The manager is only stored; rows are built the same whatever it is.
            layoutManager = layout;
        }

        public ItemAnimator GetItemAnimator()
        {
            return itemAnimator;
        }

        public void SetItemAnimator(ItemAnimator animator)
        {
            itemAnimator = animator;
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
            decorations.Add(decor);
        }

        public void RemoveItemDecoration(ItemDecoration decor)
        {
            decorations.Remove(decor);
        }

        public void ScrollToPosition(int position)
        {
            // Only records the position; nothing scrolls, unlike Android.
            StandInScrollPosition = position;
        }

        public void SmoothScrollToPosition(int position)
        {
            StandInScrollPosition = position;
        }

        public int GetChildLayoutPosition(View child)
        {
            var holder = GetChildViewHolder(child);
            return holder?.LayoutPosition ?? -1;
        }

        public int GetChildAdapterPosition(View child)
        {
            var holder = GetChildViewHolder(child);
            return holder?.AdapterPosition ?? -1;
        }

        public ViewHolder GetChildViewHolder(View child)
        {
            // A view that is not a row gives null here; Android throws if the view has another
            // parent.
            return StandInRows.FirstOrDefault(h => h != null && h.ItemView == child);
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            return position >= 0 && position < StandInRows.Count ? StandInRows[position] : null;
        }

        public ViewHolder FindViewHolderForLayoutPosition(int position)
        {
            // Layout and adapter positions are always equal here, as rows rebuild at once.
            return FindViewHolderForAdapterPosition(position);
        }

        /// <summary>The item view of row <paramref name="position"/>, or null.</summary>
        public View StandInRow(int position)
        {
            return FindViewHolderForAdapterPosition(position)?.ItemView;
        }

        private void StandInClear()
        {
            foreach (var holder in StandInRows)
            {
                if (holder != null)
                {
                    holder.StandInPosition = -1;
                    holder.StandInOwner = null;
                }
            }
            StandInRows.Clear();
            RemoveAllViews();
        }

        /// <summary>Rebinds the rows of a range (NotifyItemChanged / NotifyItemRangeChanged).</summary>
        internal void StandInRebind(int positionStart, int itemCount, IList<Java.Lang.Object> payloads)
        {
            if (rebuilding)
            {
                rebuildAgain = true;
                return;
            }
            int count = adapter?.ItemCount ?? 0;
            if (count != StandInRows.Count)
            {
                StandInRebuild();
                return;
            }
            for (int position = positionStart; position < positionStart + itemCount && position < count; position++)
            {
                var holder = StandInRows[position];
                if (holder == null || holder.ItemViewType != adapter.GetItemViewType(position))
                {
                    StandInRebuild();
                    return;
                }
                rebuilding = true;
                try
                {
                    adapter.OnBindViewHolder(holder, position, payloads ?? new List<Java.Lang.Object>());
                }
                finally
                {
                    rebuilding = false;
                }
            }
            if (rebuildAgain)
            {
                rebuildAgain = false;
                StandInRebuild();
            }
        }

        /// <summary>Builds all rows again from the adapter.</summary>
        internal void StandInRebuild()
        {
            // A notification during a rebuild or bind only requests one more pass here, five
            // passes at most; Android throws IllegalStateException instead.
            if (rebuilding)
            {
                rebuildAgain = true;
                return;
            }
            rebuilding = true;
            try
            {
                for (int round = 0; round < 5; round++)
                {
                    rebuildAgain = false;
                    StandInBuildRows();
                    if (!rebuildAgain)
                    {
                        break;
                    }
                }
            }
            finally
            {
                rebuilding = false;
                rebuildAgain = false;
            }
        }

        private void StandInBuildRows()
        {
            var pool = new Dictionary<int, Queue<ViewHolder>>();
            foreach (var holder in StandInRows)
            {
                if (holder == null)
                {
                    continue;
                }
                holder.StandInPosition = -1;
                if (!pool.TryGetValue(holder.ItemViewType, out var queue))
                {
                    pool[holder.ItemViewType] = queue = new Queue<ViewHolder>();
                }
                queue.Enqueue(holder);
            }
            StandInRows.Clear();
            RemoveAllViews();
            if (adapter == null)
            {
                return;
            }
            int count = adapter.ItemCount;
            for (int position = 0; position < count; position++)
            {
                int viewType = adapter.GetItemViewType(position);
                ViewHolder holder = null;
                if (pool.TryGetValue(viewType, out var queue) && queue.Count > 0)
                {
                    holder = queue.Dequeue();
                }
                else
                {
                    holder = adapter.OnCreateViewHolder(this, viewType);
                    if (holder != null)
                    {
                        holder.ItemViewType = viewType;
                    }
                }
                if (holder != null)
                {
                    holder.StandInOwner = this;
                    holder.StandInPosition = position;
                    var view = holder.ItemView;
                    if (view != null)
                    {
                        (view.Parent as ViewGroup)?.RemoveView(view);
                        if (!(view.LayoutParameters is LayoutParams))
                        {
                            view.LayoutParameters = view.LayoutParameters == null ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(view.LayoutParameters);
                        }
                        AddView(view);
                    }
                }
                StandInRows.Add(holder);
                if (holder != null)
                {
                    adapter.OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
                }
            }
            foreach (var queue in pool.Values)
            {
                foreach (var unused in queue)
                {
                    unused.StandInOwner = null;
                    adapter.OnViewRecycled(unused);
                }
            }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; set; }

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public virtual long GetItemId(int position)
            {
                return -1;
            }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
            {
                OnBindViewHolder(holder, position);
            }

            public virtual void OnViewRecycled(ViewHolder holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }

            public void SetHasStableIds(bool hasStableIds)
            {
                // Android throws while the adapter has registered observers; this stub never
                // checks.
                HasStableIds = hasStableIds;
            }

            internal void StandInAttach(RecyclerView view)
            {
                if (!views.Contains(view))
                {
                    views.Add(view);
                }
            }

            internal void StandInDetach(RecyclerView view)
            {
                if (views.Remove(view))
                {
                    OnDetachedFromRecyclerView(view);
                }
            }

            private void StandInRebuildAll()
            {
                foreach (var view in views.ToArray())
                {
                    view.StandInRebuild();
                }
            }

            public void NotifyDataSetChanged()
            {
                // Every notification rebuilds or rebinds at once here; Android applies it at the
                // next layout pass.
                StandInRebuildAll();
            }

            public void NotifyItemChanged(int position)
            {
                NotifyItemRangeChanged(position, 1);
            }

            public void NotifyItemChanged(int position, Java.Lang.Object payload)
            {
                NotifyItemRangeChanged(position, 1, payload);
            }

            public void NotifyItemRangeChanged(int positionStart, int itemCount)
            {
                foreach (var view in views.ToArray())
                {
                    view.StandInRebind(positionStart, itemCount, null);
                }
            }

            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload)
            {
                foreach (var view in views.ToArray())
                {
                    view.StandInRebind(positionStart, itemCount, payload == null ? null : new List<Java.Lang.Object> { payload });
                }
            }

            public void NotifyItemInserted(int position)
            {
                StandInRebuildAll();
            }

            public void NotifyItemRangeInserted(int positionStart, int itemCount)
            {
                StandInRebuildAll();
            }

            public void NotifyItemRemoved(int position)
            {
                StandInRebuildAll();
            }

            public void NotifyItemRangeRemoved(int positionStart, int itemCount)
            {
                StandInRebuildAll();
            }

            public void NotifyItemMoved(int fromPosition, int toPosition)
            {
                StandInRebuildAll();
            }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; set; }

            public int ItemViewType { get; internal set; }

            internal RecyclerView StandInOwner { get; set; }

            internal int StandInPosition { get; set; } = -1;

            /// <summary>The row's position in the adapter, or -1 (NO_POSITION) when the holder shows no row.</summary>
            public int AdapterPosition => StandInOwner != null ? StandInPosition : -1;

            public int LayoutPosition => StandInOwner != null ? StandInPosition : -1;

            public int Position => LayoutPosition;

            public int OldPosition => -1;

            /// <summary>
            /// Asked of the adapter even without stable ids; Android gives -1 (NO_ID) then.
            /// </summary>
            public long ItemId => StandInOwner?.adapter != null && StandInPosition >= 0 ? StandInOwner.adapter.GetItemId(StandInPosition) : -1;

            public bool IsRecyclable { get; set; } = true;

            public void SetIsRecyclable(bool recyclable)
            {
                IsRecyclable = recyclable;
            }
        }

        /// <summary>Decorations draw nothing on a console; they are kept (StandInDecorations) but not called.</summary>
        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration()
            {
            }

            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, State state)
            {
            }

            public virtual void OnDraw(Android.Graphics.Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public partial class State : Java.Lang.Object
        {
            public State()
            {
            }

            protected State(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public int ItemCount { get; internal set; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        public abstract partial class ItemAnimator : Java.Lang.Object
        {
            protected ItemAnimator()
            {
            }

            protected ItemAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }

    public abstract partial class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
        protected SimpleItemAnimator()
        {
        }

        protected SimpleItemAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool SupportsChangeAnimations { get; set; } = true;
    }

    public partial class DefaultItemAnimator : SimpleItemAnimator
    {
        public DefaultItemAnimator()
        {
        }

        protected DefaultItemAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Context = context;
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public bool StackFromEnd { get; set; }

        public int InitialPrefetchItemCount { get; set; } = 2;
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int SpanCount { get; set; }
    }
}
