// Stand-in for the Android host (Android.Support.V7.Widget: Toolbar, SearchView, LinearLayoutCompat): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public partial class LinearLayoutCompat : ViewGroup
    {
        public LinearLayoutCompat(Context context) : base(context)
        {
        }

        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayoutCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayoutCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>A toolbar with a title and its own menu (InflateMenu); StandInClick on a menu item raises MenuItemClick.</summary>
    public partial class Toolbar : ViewGroup
    {
        private Android.StandIn.StandInMenu menu;
        private View.IOnClickListener navigationListener;

        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Title = Android.StandIn.UiXml.Text(attrs, "title");
            Subtitle = Android.StandIn.UiXml.Text(attrs, "subtitle");
        }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public Android.Graphics.Drawables.Drawable NavigationIcon { get; set; }

        /// <summary>The navigation icon resource set with SetNavigationIcon(int), or 0.</summary>
        public int StandInNavigationIconResource { get; private set; }

        public IMenu Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = new Android.StandIn.StandInMenu(Context);
                    menu.StandInItemClicked = StandInMenuItemClicked;
                }
                return menu;
            }
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public void SetTitle(int resId)
        {
            Title = Context.GetString(resId);
        }

        public void SetSubtitle(int resId)
        {
            Subtitle = Context.GetString(resId);
        }

        public void InflateMenu(int resId)
        {
            new MenuInflater(Context).Inflate(resId, Menu);
        }

        public void SetNavigationIcon(int resId)
        {
            // Only the resource id is stored and NavigationIcon stays as it was, unlike Android,
            // where this sets the drawable that the navigation icon then returns.
            StandInNavigationIconResource = resId;
        }

        public void SetNavigationIcon(Android.Graphics.Drawables.Drawable icon)
        {
            NavigationIcon = icon;
        }

        public void SetNavigationOnClickListener(View.IOnClickListener listener)
        {
            navigationListener = listener;
        }

        /// <summary>A tap on the navigation (home/up) button. False when nothing listens to it.</summary>
        public bool StandInNavigationClick()
        {
            bool handled = false;
            if (navigationListener != null)
            {
                navigationListener.OnClick(this);
                handled = true;
            }
            if (NavigationClick != null)
            {
                NavigationClick(this, new NavigationClickEventArgs(this));
                handled = true;
            }
            return handled;
        }

        private bool StandInMenuItemClicked(IMenuItem item)
        {
            if (MenuItemClick == null)
            {
                return false;
            }
            var args = new MenuItemClickEventArgs(true, item);
            MenuItemClick(this, args);
            return args.Handled;
        }

        public partial class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; private set; }
        }

        public partial class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view)
            {
                View = view;
            }

            public View View { get; private set; }
        }
    }

    /// <summary>
    /// A search field: its inner views (ids search_plate, search_src_text, search_close_btn) are real
    /// children; typing into search_src_text raises QueryTextChange, its Search/Done action or
    /// SetQuery(text, true) raises QueryTextSubmit, the close button clears the text.
    /// </summary>
    public partial class SearchView : LinearLayoutCompat
    {
        private bool settingQuery;

        public SearchView(Context context) : base(context)
        {
            StandInInit();
        }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            StandInInit();
            QueryHint = Android.StandIn.UiXml.Text(attrs, "queryHint");
            if (Android.StandIn.UiXml.Get(attrs, "iconifiedByDefault") == "false")
            {
                Iconified = false;
            }
        }

        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The text field (id search_src_text).</summary>
        public SearchAutoComplete StandInQueryField { get; private set; }

        /// <summary>The close button (id search_close_btn).</summary>
        public ImageView StandInCloseButton { get; private set; }

        public string Query => StandInQueryField?.Text ?? string.Empty;

        public string QueryHint
        {
            get
            {
                return StandInQueryField?.Hint;
            }
            set
            {
                if (StandInQueryField != null)
                {
                    StandInQueryField.Hint = value;
                }
            }
        }

        public bool Iconified { get; set; } = true;

        public bool SubmitButtonEnabled { get; set; }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public event EventHandler<CloseEventArgs> Close;

        private void StandInInit()
        {
            var plate = new LinearLayout(Context) { Id = Android.StandIn.UiXml.Id("search_plate") };
            StandInQueryField = new SearchAutoComplete(Context) { Id = Android.StandIn.UiXml.Id("search_src_text") };
            StandInCloseButton = new ImageView(Context) { Id = Android.StandIn.UiXml.Id("search_close_btn"), Clickable = true };
            plate.AddView(StandInQueryField);
            plate.AddView(StandInCloseButton);
            AddView(plate);
            StandInQueryField.TextChanged += (sender, e) =>
            {
                if (!settingQuery)
                {
                    StandInQueryChanged();
                }
            };
            StandInQueryField.EditorAction += (sender, e) =>
            {
                // Only these four actions submit in this stub, unlike Android's SearchView, which
                // submits the query on any editor action.
                if (e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Go || e.ActionId == ImeAction.ImeNull)
                {
                    StandInSubmit();
                }
            };
            StandInCloseButton.Click += (sender, e) =>
            {
                if (Query.Length == 0)
                {
                    var args = new CloseEventArgs(false);
                    Close?.Invoke(this, args);
                    if (!args.Handled)
                    {
                        Iconified = true;
                    }
                }
                else
                {
                    StandInQueryField.Text = string.Empty;
                    StandInQueryField.RequestFocus();
                }
            };
        }

        private void StandInQueryChanged()
        {
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
        }

        private bool StandInSubmit()
        {
            var args = new QueryTextSubmitEventArgs(false, Query);
            QueryTextSubmit?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>Sets the query text (raising QueryTextChange) and, when <paramref name="submit"/>, submits it.</summary>
        public void SetQuery(string query, bool submit)
        {
            StandInQueryField.Text = query ?? string.Empty;
            if (submit && Query.Length > 0)
            {
                StandInSubmit();
            }
        }

        public void SetIconifiedByDefault(bool iconified)
        {
            Iconified = iconified;
        }

        public void SetQueryHint(string hint)
        {
            QueryHint = hint;
        }

        public void OnActionViewExpanded()
        {
            Iconified = false;
        }

        public void OnActionViewCollapsed()
        {
            settingQuery = true;
            StandInQueryField.Text = string.Empty;
            settingQuery = false;
            Iconified = true;
        }

        public partial class SearchAutoComplete : AppCompatAutoCompleteTextView
        {
            public SearchAutoComplete(Context context) : base(context)
            {
            }

            public SearchAutoComplete(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }

            protected SearchAutoComplete(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        public partial class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText)
            {
                Handled = handled;
                NewText = newText;
            }

            public bool Handled { get; set; }

            public string NewText { get; private set; }
        }

        public partial class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query)
            {
                Handled = handled;
                Query = query;
            }

            public bool Handled { get; set; }

            public string Query { get; private set; }
        }

        public partial class CloseEventArgs : EventArgs
        {
            public CloseEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }
}
