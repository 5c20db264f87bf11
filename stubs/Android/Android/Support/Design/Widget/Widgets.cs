// Stand-in for the Android host (Android.Support.Design.Widget: Snackbar, NavigationView, TextInputLayout, FloatingActionButton, CoordinatorLayout, AppBarLayout): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public partial class BaseTransientBottomBar : Java.Lang.Object
    {
        protected BaseTransientBottomBar()
        {
        }

        protected BaseTransientBottomBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Duration { get; set; }

        public bool IsShown { get; protected set; }

        public virtual void Show()
        {
            IsShown = true;
        }

        public virtual void Dismiss()
        {
            IsShown = false;
        }
    }

    /// <summary>A shown snackbar is appended to Snackbar.Shown; PerformAction() is a tap on its action.</summary>
    public partial class Snackbar : BaseTransientBottomBar
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        /// <summary>Every snackbar shown, in order (lock it when reading from another thread).</summary>
        public static List<Snackbar> Shown { get; } = new List<Snackbar>();

        private Action<View> action;

        private Snackbar(View view, string text, int duration)
        {
            View = view;
            Text = text;
            Duration = duration;
        }

        protected Snackbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The view the snackbar was made for.</summary>
        public View View { get; private set; }

        public string Text { get; private set; }

        /// <summary>The action's text, or null when it has no action.</summary>
        public string ActionText { get; private set; }

        public static Snackbar Make(View view, string text, int duration)
        {
            return new Snackbar(view, text, duration);
        }

        public static Snackbar Make(View view, int resId, int duration)
        {
            return new Snackbar(view, view.Context.GetString(resId), duration);
        }

        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration)
        {
            return new Snackbar(view, text?.ToString(), duration);
        }

        public Snackbar SetAction(string text, Action<View> clickHandler)
        {
            ActionText = text;
            action = clickHandler;
            return this;
        }

        public Snackbar SetAction(int resId, Action<View> clickHandler)
        {
            return SetAction(View.Context.GetString(resId), clickHandler);
        }

        public Snackbar SetText(string text)
        {
            Text = text;
            return this;
        }

        /// <summary>
        /// The colour is ignored here, unlike the real Snackbar, which applies it to the action
        /// text.
        /// </summary>
        public Snackbar SetActionTextColor(Android.Graphics.Color color)
        {
            return this;
        }

        public Snackbar SetDuration(int duration)
        {
            Duration = duration;
            return this;
        }

        /// <summary>
        /// Never dismissed when its duration runs out, unlike the real Snackbar, which hides itself
        /// after a short or long length.
        /// </summary>
        public override void Show()
        {
            base.Show();
            lock (Shown)
            {
                Shown.Add(this);
            }
        }

        /// <summary>A tap on the action: runs it and dismisses the snackbar. False when it has no action or is gone.</summary>
        public bool PerformAction()
        {
            if (action == null || !IsShown)
            {
                return false;
            }
            action(View);
            Dismiss();
            return true;
        }
    }

    /// <summary>
    /// The drawer's navigation view: its header views (app:headerLayout, InflateHeaderView) are children,
    /// its menu comes from app:menu; StandInSelect(item) raises NavigationItemSelected.
    /// </summary>
    public partial class NavigationView : FrameLayout
    {
        private readonly List<View> headers = new List<View>();
        private Android.StandIn.StandInMenu menu;

        public NavigationView(Context context) : base(context)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            int header = Android.StandIn.UiXml.ResourceId(attrs, "headerLayout");
            if (header != 0)
            {
                InflateHeaderView(header);
            }
            int menuRes = Android.StandIn.UiXml.ResourceId(attrs, "menu");
            if (menuRes != 0)
            {
                InflateMenu(menuRes);
            }
        }

        public NavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected NavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMenu Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = new Android.StandIn.StandInMenu(Context);
                    menu.StandInItemClicked = StandInSelect;
                }
                return menu;
            }
        }

        public int HeaderCount => headers.Count;

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public View GetHeaderView(int index)
        {
            return index >= 0 && index < headers.Count ? headers[index] : null;
        }

        public View InflateHeaderView(int res)
        {
            var view = LayoutInflater.From(Context).Inflate(res, this, false);
            AddHeaderView(view);
            return view;
        }

        public void AddHeaderView(View view)
        {
            headers.Add(view);
            AddView(view, headers.Count - 1);
        }

        public void RemoveHeaderView(View view)
        {
            headers.Remove(view);
            RemoveView(view);
        }

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, Menu);
        }

        public void SetCheckedItem(int id)
        {
            foreach (var item in ((Android.StandIn.StandInMenu)Menu).Items)
            {
                item.SetChecked(item.ItemId == id);
            }
        }

        /// <summary>The user chooses a drawer item (raises NavigationItemSelected). Returns whether it was handled.</summary>
        public bool StandInSelect(IMenuItem item)
        {
            if (NavigationItemSelected == null)
            {
                return false;
            }
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected(this, args);
            return args.Handled;
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; private set; }
        }
    }

    public partial class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Hint = Android.StandIn.UiXml.Text(attrs, "hint");
        }

        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        public bool ErrorEnabled { get; set; }

        public EditText EditText
        {
            get
            {
                for (int i = 0; i < ChildCount; i++)
                {
                    if (GetChildAt(i) is EditText edit)
                    {
                        return edit;
                    }
                }
                return null;
            }
        }
    }

    public partial class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void Show()
        {
            Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = ViewStates.Gone;
        }
    }

    public partial class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CoordinatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }

        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
