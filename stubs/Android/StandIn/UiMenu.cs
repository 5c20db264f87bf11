// Stand-in for the Android host (the menus behind Android.Views.IMenu / IMenuItem / IContextMenu): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.StandIn
{
    /// <summary>
    /// A plain menu: options menus, toolbar and drawer menus. The owner sets StandInItemClicked to hear
    /// item clicks that the item's own listener did not handle (Toolbar, NavigationView, the activity).
    /// </summary>
    public partial class StandInMenu : Java.Lang.Object, IMenu
    {
        public StandInMenu(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        /// <summary>The items in display order.</summary>
        public List<StandInMenuItem> Items { get; } = new List<StandInMenuItem>();

        /// <summary>Called with an item clicked when its own click listener did not handle it.</summary>
        public Func<IMenuItem, bool> StandInItemClicked { get; set; }

        public IMenuItem Add(int titleRes)
        {
            return Add(0, 0, 0, titleRes);
        }

        public IMenuItem Add(string title)
        {
            return Add(0, 0, 0, title);
        }

        public IMenuItem Add(int groupId, int itemId, int order, int titleRes)
        {
            // A title resource of 0 gives an empty title here, whereas Android's menu looks the
            // resource up and throws for id 0.
            return Add(groupId, itemId, order, titleRes == 0 ? string.Empty : Context.GetString(titleRes));
        }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new StandInMenuItem(this, groupId, itemId, order, title);
            int index = Items.FindIndex(i => i.Order > order);
            if (index < 0)
            {
                Items.Add(item);
            }
            else
            {
                Items.Insert(index, item);
            }
            return item;
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void Close()
        {
            if (StandInContextMenu.Showing == this)
            {
                StandInContextMenu.Showing = null;
            }
        }

        public IMenuItem FindItem(int id)
        {
            // Only the top-level items are searched here, whereas Android's FindItem also looks
            // inside submenus.
            return Items.FirstOrDefault(i => i.ItemId == id);
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public bool HasVisibleItems => Items.Any(i => i.IsVisible);

        public void RemoveItem(int id)
        {
            // Every item with this id is removed here, whereas Android removes only the first one.
            Items.RemoveAll(i => i.ItemId == id);
        }

        public void RemoveGroup(int groupId)
        {
            Items.RemoveAll(i => i.GroupId == groupId);
        }

        public void SetGroupVisible(int group, bool visible)
        {
            Items.Where(i => i.GroupId == group).ToList().ForEach(i => i.SetVisible(visible));
        }

        public void SetGroupEnabled(int group, bool enabled)
        {
            Items.Where(i => i.GroupId == group).ToList().ForEach(i => i.SetEnabled(enabled));
        }

        public int Size()
        {
            return Items.Count;
        }

        /// <summary>The visible item whose title (case-insensitive) or id name is <paramref name="titleOrIdName"/>, or null.</summary>
        public StandInMenuItem StandInFind(string titleOrIdName)
        {
            return Items.FirstOrDefault(i => i.IsVisible && string.Equals(i.Title, titleOrIdName, StringComparison.OrdinalIgnoreCase))
                ?? Items.FirstOrDefault(i => i.IsVisible && i.ItemId != 0 && i.ItemId == (Phone.Resources?.GetId(titleOrIdName) ?? 0));
        }

        /// <summary>A tap on the item: its click listener first, then the menu's owner. Does nothing when it is disabled or hidden.</summary>
        public bool StandInClick(IMenuItem item)
        {
            if (item == null || !item.IsEnabled || !item.IsVisible)
            {
                return false;
            }
            Close();
            var standIn = item as StandInMenuItem;
            if (standIn?.ClickListener != null && standIn.ClickListener.OnMenuItemClick(item))
            {
                return true;
            }
            if (standIn?.ActionView != null && !standIn.IsActionViewExpanded)
            {
                standIn.ExpandActionView();
            }
            return StandInItemClicked?.Invoke(item) ?? false;
        }
    }

    /// <summary>A context menu built by View.PerformLongClick; the open one is StandInContextMenu.Showing.</summary>
    public partial class StandInContextMenu : StandInMenu, IContextMenu
    {
        public StandInContextMenu(Context context) : base(context)
        {
        }

        /// <summary>The context menu on screen, or null.</summary>
        public static StandInMenu Showing { get; set; }

        public string HeaderTitle { get; private set; }

        public IContextMenu SetHeaderTitle(string title)
        {
            HeaderTitle = title;
            return this;
        }

        public IContextMenu SetHeaderTitle(int titleRes)
        {
            HeaderTitle = Context.GetString(titleRes);
            return this;
        }
    }

    public partial class StandInMenuItem : Java.Lang.Object, IMenuItem
    {
        private readonly StandInMenu menu;
        private Android.Graphics.Drawables.Drawable icon;
        private bool checkedValue;

        internal StandInMenuItem(StandInMenu menu, int groupId, int itemId, int order, string title)
        {
            this.menu = menu;
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; private set; }

        public int GroupId { get; private set; }

        public int Order { get; private set; }

        public string Title { get; set; }

        public Java.Lang.ICharSequence TitleFormatted => new Android.Text.SpannableString(Title ?? string.Empty);

        /// <summary>The icon resource set with SetIcon(int), or 0.</summary>
        public int StandInIconResource { get; private set; }

        public Android.Graphics.Drawables.Drawable Icon
        {
            get
            {
                if (icon == null && StandInIconResource != 0)
                {
                    icon = Android.Support.V4.Content.ContextCompat.GetDrawable(menu.Context, StandInIconResource);
                }
                return icon;
            }
        }

        public bool IsVisible { get; private set; } = true;

        public bool IsEnabled { get; private set; } = true;

        public bool IsCheckable { get; private set; }

        public bool IsChecked => checkedValue;

        public View ActionView { get; private set; }

        public bool IsActionViewExpanded { get; private set; }

        public ShowAsAction StandInShowAsAction { get; private set; }

        public IMenuItemOnMenuItemClickListener ClickListener { get; private set; }

        public IMenuItem SetTitle(int title)
        {
            Title = menu.Context.GetString(title);
            return this;
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence title)
        {
            Title = title?.ToString();
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            StandInIconResource = iconRes;
            icon = null;
            return this;
        }

        public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon)
        {
            this.icon = icon;
            StandInIconResource = 0;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetCheckable(bool checkable)
        {
            IsCheckable = checkable;
            return this;
        }

        public IMenuItem SetChecked(bool @checked)
        {
            checkedValue = @checked;
            return this;
        }

        public IMenuItem SetActionView(View view)
        {
            ActionView = view;
            return this;
        }

        public IMenuItem SetActionView(int resId)
        {
            ActionView = LayoutInflater.From(menu.Context).Inflate(resId, null);
            return this;
        }

        public void SetShowAsAction(ShowAsAction actionEnum)
        {
            StandInShowAsAction = actionEnum;
        }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            ClickListener = menuItemClickListener;
            return this;
        }

        public bool ExpandActionView()
        {
            // Any item with an action view set expands here, and StandInShowAsAction is ignored.
            // Android expands an item only when its show-as-action flags include
            // CollapseActionView.
            IsActionViewExpanded = ActionView != null;
            return IsActionViewExpanded;
        }

        public bool CollapseActionView()
        {
            bool was = IsActionViewExpanded;
            IsActionViewExpanded = false;
            return was;
        }

        /// <summary>A tap on this item (see StandInMenu.StandInClick).</summary>
        public bool StandInClick()
        {
            return menu.StandInClick(this);
        }
    }
}
