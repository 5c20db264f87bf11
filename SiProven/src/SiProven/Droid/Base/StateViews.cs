/*
 * Switches a screen's list views between loading, list, refresh and empty states, where any view
 * may be null and is then skipped. Show and Empty both set visibility through SetVisible, which
 * calls Cls_Utils.Visible or Gone. Empty keeps no state of its own: the caller stores the returned
 * handler and passes it back as previous, so repeated calls replace the button's handler instead
 * of adding to it.
 */
using System;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using Alert = SiProVen.Shared.Application.Component.Alert;
using ComponentView = SiProVen.Shared.Application.Component.View;

namespace SiProven.Droid.Base
{
    /// <summary>
    /// The list states shared by BaseActivity and BaseDialog: the common views progress, content
    /// (holding the list and the empty state), empty_state with empty_icon, empty_title and
    /// empty_action.
    /// </summary>
    internal static class StateViews
    {
        public static void Show(ComponentView state, View progress, View content, View emptyState,
            RecyclerView recycler, SwipeRefreshLayout refresher)
        {
            switch (state)
            {
                // Progress leaves the empty state and the list as they were; hiding content hides
                // them with it.
                case ComponentView.Progress:
                    SetVisible(progress, true);
                    SetVisible(content, false);
                    break;
                case ComponentView.Content:
                    SetVisible(progress, false);
                    SetVisible(content, true);
                    SetVisible(emptyState, false);
                    SetVisible(recycler, true);
                    break;
                // Only starts the spinner and changes no visibility; nothing in this method turns
                // the spinner off.
                case ComponentView.Refresher:
                    if (refresher != null)
                        refresher.Refreshing = true;
                    break;
            }
        }

        /// <summary>
        /// Shows the empty state instead of the list. The button's previous handler is replaced by
        /// onAction, which is returned so the caller can replace it next time.
        /// </summary>
        public static EventHandler Empty(Context context, View progress, View content, View emptyState,
            RecyclerView recycler, int resTitle, int resAction, Alert alert, EventHandler onAction, EventHandler previous)
        {
            // Content stays visible because it holds the empty state; only the list is hidden.
            SetVisible(progress, false);
            SetVisible(content, true);
            SetVisible(recycler, false);
            // With no empty-state view the button is untouched, so previous is still the attached
            // handler and is returned.
            if (emptyState == null)
                return previous;
            SetVisible(emptyState, true);

            var icon = emptyState.FindViewById<ImageView>(Resource.Id.empty_icon);
            // An Error alert gets the error icon; any other alert gets default_unset.
            icon?.SetImageResource(alert == Alert.Error ? Resource.Drawable.ic_action_error : Resource.Drawable.default_unset);
            var title = emptyState.FindViewById<TextView>(Resource.Id.empty_title);
            if (title != null)
                title.Text = context.GetString(resTitle);
            var action = emptyState.FindViewById<Button>(Resource.Id.empty_action);
            if (action == null)
                return previous;
            action.Text = context.GetString(resAction);
            // Detaching before attaching keeps at most one handler. Calls with A, then B, leave
            // only B; a later call with a null onAction removes B and returns null.
            if (previous != null)
                action.Click -= previous;
            if (onAction != null)
                action.Click += onAction;
            return onAction;
        }

        private static void SetVisible(View view, bool visible)
        {
            if (view == null)
                return;
            if (visible)
                Cls_Utils.Visible(view);
            else
                Cls_Utils.Gone(view);
        }
    }
}
