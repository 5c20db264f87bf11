using System;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Alert = SiProVen.Shared.Application.Component.Alert;
using ComponentView = SiProVen.Shared.Application.Component.View;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using View = Android.Views.View;

namespace SiProven.Droid.Base
{
    /// <summary>
    /// Base of the list dialogs: the same list views and states as BaseActivity, looked up in
    /// CurrentView (the dialog's inflated layout).
    /// </summary>
    public class BaseDialog : DialogFragment
    {
        /// <summary>
        /// Holds what the last StateViews.Empty call returned. It is handed back on the next call
        /// so StateViews gets the previous handler.
        /// </summary>
        private EventHandler EmptyAction;

        public static SiProVen Current { get { return SiProVen.Current; } }

        /// <summary>
        /// Must be set before Init, Show or Empty, which all look their views up in it.
        /// </summary>
        public View CurrentView { get; set; }

        public RecyclerView Recycler { get; private set; }

        public SwipeRefreshLayout Refresher { get; private set; }

        /// <summary>
        /// Fills the dialog's list; dialogs override it.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Any other view kind does nothing. Show and Empty pass Recycler and Refresher, which stay
        /// null until Init has run for them.
        /// </summary>
        public void Init(ComponentView view)
        {
            switch (view)
            {
                case ComponentView.RecyclerView:
                    Recycler = CurrentView.FindViewById<RecyclerView>(Resource.Id.recycler);
                    // Uses the dialog's Activity, so the dialog must already be attached.
                    Recycler.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
                    break;
                case ComponentView.Refresher:
                    Refresher = CurrentView.FindViewById<SwipeRefreshLayout>(Resource.Id.refresher);
                    break;
            }
        }

        public void Show(ComponentView state)
        {
            StateViews.Show(state, CurrentView.FindViewById(Resource.Id.progress), CurrentView.FindViewById(Resource.Id.content),
                CurrentView.FindViewById(Resource.Id.empty_state), Recycler, Refresher);
        }

        public void Empty(int resTitle, int resAction, Alert alert, EventHandler onAction)
        {
            EmptyAction = StateViews.Empty(Activity, CurrentView.FindViewById(Resource.Id.progress), CurrentView.FindViewById(Resource.Id.content),
                CurrentView.FindViewById(Resource.Id.empty_state), Recycler, resTitle, resAction, alert, onAction, EmptyAction);
        }

        public void SetRefresherState(bool refreshing)
        {
            // Lets dialogs that never initialised a refresher call this.
            if (Refresher != null)
                Refresher.Refreshing = refreshing;
        }
    }
}
