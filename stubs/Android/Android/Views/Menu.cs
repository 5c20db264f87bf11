// Stand-in for the Android host (Android.Views.IMenu, IMenuItem, IContextMenu): written from this app's calls.
using System;
using Android.Runtime;

namespace Android.Views
{
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8
    }

    public partial interface IMenu : IJavaObject
    {
        IMenuItem Add(int titleRes);

        IMenuItem Add(string title);

        IMenuItem Add(int groupId, int itemId, int order, int titleRes);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();

        void Close();

        IMenuItem FindItem(int id);

        IMenuItem GetItem(int index);

        bool HasVisibleItems { get; }

        void RemoveItem(int id);

        void RemoveGroup(int groupId);

        void SetGroupVisible(int group, bool visible);

        void SetGroupEnabled(int group, bool enabled);

        int Size();
    }

    public partial interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle(string title);

        IContextMenu SetHeaderTitle(int titleRes);
    }

    public partial interface IContextMenuContextMenuInfo : IJavaObject
    {
    }

    public partial interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        int GroupId { get; }

        int Order { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        Android.Graphics.Drawables.Drawable Icon { get; }

        bool IsVisible { get; }

        bool IsEnabled { get; }

        bool IsCheckable { get; }

        bool IsChecked { get; }

        View ActionView { get; }

        bool IsActionViewExpanded { get; }

        IMenuItem SetTitle(int title);

        IMenuItem SetTitle(Java.Lang.ICharSequence title);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon);

        IMenuItem SetVisible(bool visible);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetCheckable(bool checkable);

        IMenuItem SetChecked(bool @checked);

        IMenuItem SetActionView(View view);

        IMenuItem SetActionView(int resId);

        void SetShowAsAction(ShowAsAction actionEnum);

        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);

        bool ExpandActionView();

        bool CollapseActionView();
    }

    public partial interface IMenuItemOnMenuItemClickListener : IJavaObject
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public static partial class IMenuItemExtensions
    {
        public static IMenuItem SetTitle(this IMenuItem self, string title)
        {
            if (self is Android.StandIn.StandInMenuItem item)
            {
                item.Title = title;
                return item;
            }
            return self.SetTitle(title == null ? null : new Android.Text.SpannableString(title));
        }
    }
}
