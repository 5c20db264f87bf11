// Stand-in for the Android host (Android.Views.View): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130
    }

    public partial interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    /// <summary>
    /// A view keeps its state in plain fields and raises its events when the console calls the
    /// Perform* / StandIn* methods, the way a user's input would.
    /// </summary>
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        /// <summary>The view that has the input focus (one per process, like one window).</summary>
        public static View StandInFocused { get; private set; }

        private IOnClickListener clickListener;
        private IOnLongClickListener longClickListener;
        private IOnTouchListener touchListener;
        private IOnFocusChangeListener focusListener;
        private IOnCreateContextMenuListener contextMenuListener;
        private EventHandler click;
        private Dictionary<int, Java.Lang.Object> keyedTags;
        private bool enabled = true;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            Focusable = Android.StandIn.UiXml.Get(attrs, "focusable") == "true";
            FocusableInTouchMode = Android.StandIn.UiXml.Get(attrs, "focusableInTouchMode") == "true";
            Clickable = Android.StandIn.UiXml.Get(attrs, "clickable") == "true";
            LongClickable = Android.StandIn.UiXml.Get(attrs, "longClickable") == "true";
            ContentDescription = Android.StandIn.UiXml.Text(attrs, "contentDescription");
            string tag = Android.StandIn.UiXml.Text(attrs, "tag");
            if (tag != null)
            {
                Tag = new Java.Lang.String(tag);
            }
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public virtual int Id { get; set; } = NoId;

        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public virtual bool Clickable { get; set; }

        public virtual bool LongClickable { get; set; }

        public virtual bool Focusable { get; set; }

        public virtual bool FocusableInTouchMode { get; set; }

        public virtual bool Selected { get; set; }

        public virtual bool Activated { get; set; }

        public bool DuplicateParentStateEnabled { get; set; }

        public float Alpha { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;

        public float Elevation { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public string ContentDescription { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                {
                    view = parent;
                }
                return view;
            }
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        /// <summary>The background colour last set, or null.</summary>
        public Android.Graphics.Color? StandInBackgroundColor { get; private set; }

        /// <summary>The background resource last set, or 0.</summary>
        public int StandInBackgroundResource { get; private set; }

        public bool IsInEditMode => false;

        public bool IsFocused => StandInFocused == this;

        public bool HasFocus
        {
            get
            {
                for (View v = StandInFocused; v != null; v = v.Parent as View)
                {
                    if (v == this)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>True when this view and all its ancestors are Visible.</summary>
        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.Parent as View)
                {
                    if (v.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool HasOnClickListeners => clickListener != null || click != null;

        /// <summary>
        /// Always null in this stub. On Android a view attached to a window returns that window's
        /// token.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        public event EventHandler Click
        {
            add
            {
                // As in Xamarin, the event replaces a listener set with SetOnClickListener.
                clickListener = null;
                click += value;
                Clickable = true;
            }
            remove
            {
                click -= value;
            }
        }

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener(IOnClickListener l)
        {
            // As in Xamarin, this replaces the Click event handlers too.
            click = null;
            clickListener = l;
            if (l != null)
            {
                Clickable = true;
            }
        }

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClickListener = l;
            if (l != null)
            {
                LongClickable = true;
            }
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            touchListener = l;
        }

        public void SetOnFocusChangeListener(IOnFocusChangeListener l)
        {
            focusListener = l;
        }

        public void SetOnCreateContextMenuListener(IOnCreateContextMenuListener l)
        {
            contextMenuListener = l;
            if (l != null)
            {
                LongClickable = true;
            }
        }

        /// <summary>Runs the click listener and Click handlers (no enabled check, as Android).</summary>
        public virtual bool PerformClick()
        {
            bool handled = false;
            if (clickListener != null)
            {
                clickListener.OnClick(this);
                handled = true;
            }
            if (click != null)
            {
                click(this, EventArgs.Empty);
                handled = true;
            }
            return handled;
        }

        public bool CallOnClick()
        {
            return PerformClick();
        }

        /// <summary>
        /// Runs LongClick handlers / listener; when none handles it and a context menu listener is
        /// set, builds the context menu (Android.StandIn.StandInContextMenu.Showing).
        /// </summary>
        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (longClickListener != null)
            {
                handled = longClickListener.OnLongClick(this);
            }
            if (!handled && LongClick != null)
            {
                var args = new LongClickEventArgs(true);
                LongClick(this, args);
                handled = args.Handled;
            }
            if (!handled)
            {
                handled = StandInShowContextMenu();
            }
            return handled;
        }

        /// <summary>A user's tap: nothing happens when the view is disabled or not shown.</summary>
        public bool StandInTap()
        {
            if (!Enabled || !IsShown)
            {
                return false;
            }
            if (Focusable || FocusableInTouchMode)
            {
                RequestFocus();
            }
            return PerformClick();
        }

        /// <summary>A user's long press: nothing happens when the view is disabled or not shown.</summary>
        public bool StandInLongPress()
        {
            if (!Enabled || !IsShown)
            {
                return false;
            }
            return PerformLongClick();
        }

        private bool StandInShowContextMenu()
        {
            for (View v = this; v != null; v = v.Parent as View)
            {
                if (v.contextMenuListener != null)
                {
                    var menu = new Android.StandIn.StandInContextMenu(Context);
                    // Only the nearest view with a listener fills the menu, and menuInfo is always
                    // null. On Android each ancestor may add items too.
                    v.contextMenuListener.OnCreateContextMenu(menu, v, null);
                    if (menu.Size() > 0)
                    {
                        Android.StandIn.StandInContextMenu.Showing = menu;
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>Sends one touch (Down, Move, Up ...) at x, y to this view.</summary>
        public bool StandInTouch(MotionEventActions action, float x, float y)
        {
            return DispatchTouchEvent(MotionEvent.StandInCreate(action, x, y));
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e))
            {
                return true;
            }
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // An Up alone clicks here. On Android a click needs the gesture to have started with a
            // Down on this view.
            if (e != null && e.Action == MotionEventActions.Up && Enabled && (Clickable || HasOnClickListeners))
            {
                PerformClick();
                return true;
            }
            return Clickable || LongClickable;
        }

        public bool RequestFocus()
        {
            if (Visibility != ViewStates.Visible || !Enabled || !(Focusable || FocusableInTouchMode))
            {
                return false;
            }
            var previous = StandInFocused;
            if (previous == this)
            {
                return true;
            }
            StandInFocused = this;
            previous?.StandInFocusChanged(false);
            StandInFocusChanged(true);
            return true;
        }

        public bool RequestFocus(FocusSearchDirection direction)
        {
            return RequestFocus();
        }

        public void ClearFocus()
        {
            if (StandInFocused == this)
            {
                StandInFocused = null;
                StandInFocusChanged(false);
            }
        }

        private void StandInFocusChanged(bool hasFocus)
        {
            // OnFocusChanged always gets Forward and a null rect in this stub. Android passes the
            // real direction and previous focus rect.
            OnFocusChanged(hasFocus, FocusSearchDirection.Forward, null);
            focusListener?.OnFocusChange(this, hasFocus);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Android.Graphics.Rect previouslyFocusedRect)
        {
        }

        /// <summary>The next focusable view after this one in the window (document order), or null.</summary>
        public View FocusSearch(FocusSearchDirection direction)
        {
            var all = new List<View>();
            RootView.StandInCollect(all);
            int index = all.IndexOf(this);
            if (direction == FocusSearchDirection.Backward || direction == FocusSearchDirection.Up || direction == FocusSearchDirection.Left)
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (all[i].StandInCanTakeFocus())
                    {
                        return all[i];
                    }
                }
                return null;
            }
            for (int i = index + 1; i < all.Count; i++)
            {
                if (all[i].StandInCanTakeFocus())
                {
                    return all[i];
                }
            }
            return null;
        }

        private bool StandInCanTakeFocus()
        {
            return (Focusable || FocusableInTouchMode) && Enabled && IsShown;
        }

        internal virtual void StandInCollect(List<View> into)
        {
            into.Add(this);
        }

        public View FindViewById(int id)
        {
            return StandInFind(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return StandInFind(id) as T;
        }

        internal virtual View StandInFind(int id)
        {
            return id != NoId && Id == id ? this : null;
        }

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            var all = new List<View>();
            StandInCollect(all);
            foreach (var view in all)
            {
                if (view.Tag != null && (ReferenceEquals(view.Tag, tag) || view.Tag.Equals(tag)))
                {
                    return view;
                }
            }
            return null;
        }

        public Java.Lang.Object GetTag(int key)
        {
            Java.Lang.Object value = null;
            keyedTags?.TryGetValue(key, out value);
            return value;
        }

        public void SetTag(int key, Java.Lang.Object tag)
        {
            keyedTags ??= new Dictionary<int, Java.Lang.Object>();
            keyedTags[key] = tag;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            // Leaves Background unchanged. Android replaces Background with a ColorDrawable of
            // this colour.
            StandInBackgroundColor = color;
        }

        public void SetBackgroundResource(int resid)
        {
            // Only records resid; Background stays as it was. Android loads the resource into
            // Background.
            StandInBackgroundResource = resid;
        }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background)
        {
            Background = background;
        }

        /// <summary>
        /// Does nothing here. On Android this schedules a redraw of the view.
        /// </summary>
        public void Invalidate()
        {
        }

        public void PostInvalidate()
        {
        }

        /// <summary>
        /// Does nothing here. On Android this schedules a new layout pass up the parent chain.
        /// </summary>
        public void RequestLayout()
        {
        }

        public bool Post(Action action)
        {
            Android.StandIn.Phone.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            Android.StandIn.Phone.Post(action.Run);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(t => Android.StandIn.Phone.Post(action));
            return true;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            animation?.StandInRun();
        }

        public void ClearAnimation()
        {
        }

        protected virtual void OnFinishInflate()
        {
        }

        /// <summary>Called by the layout inflater after this view's children were added.</summary>
        public void StandInFinishInflate()
        {
            OnFinishInflate();
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        protected virtual void OnDraw(Android.Graphics.Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        /// <summary>Gives the view a size (as a layout pass would) and runs OnMeasure/OnSizeChanged.</summary>
        public void StandInLayout(int width, int height)
        {
            int oldWidth = Width;
            int oldHeight = Height;
            OnMeasure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            Left = 0;
            Top = 0;
            Right = width;
            Bottom = height;
            if (oldWidth != width || oldHeight != height)
            {
                OnSizeChanged(width, height, oldWidth, oldHeight);
            }
        }

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.From(context).Inflate(resource, root);
        }

        public partial interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public partial interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public partial interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public partial interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public partial interface IOnCreateContextMenuListener : IJavaObject
        {
            void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo);
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; private set; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; private set; }
        }

        public enum MeasureSpecMode
        {
            Unspecified = 0,
            Exactly = 1073741824,
            AtMost = -2147483648
        }

        public partial class MeasureSpec : Java.Lang.Object
        {
            public static int GetSize(int measureSpec)
            {
                return measureSpec & 0x3fffffff;
            }

            public static MeasureSpecMode GetMode(int measureSpec)
            {
                return (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
            }

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & 0x3fffffff) | (int)mode;
            }
        }
    }
}
