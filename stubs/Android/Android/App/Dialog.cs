// Stand-in for the Android host (Android.App.Dialog): written from this app's calls. Shown dialogs are kept in Dialog.Showing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        /// <summary>The dialogs on screen, in the order shown (the last is on top).</summary>
        public static List<Dialog> Showing { get; } = new List<Dialog>();

        private bool created;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        /// <summary>
        /// The theme is ignored in this stub, while Android applies it to the dialog's window.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public Window Window { get; private set; }

        public bool IsShowing { get; private set; }

        public Activity OwnerActivity { get; set; }

        /// <summary>Whether Back (and a touch outside when CanceledOnTouchOutside) cancels the dialog.</summary>
        public bool StandInCancelable { get; private set; } = true;

        public bool StandInCanceledOnTouchOutside { get; private set; } = true;

        public string StandInTitle { get; protected set; }

        /// <summary>The content view set with SetContentView, or null.</summary>
        public View StandInContentView { get; private set; }

        public event EventHandler ShowEvent;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        /// <summary>Called after DismissEvent (DialogFragment hooks its OnDismiss here).</summary>
        internal Action<Dialog> StandInOnDismiss { get; set; }

        internal Action<Dialog> StandInOnCancel { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            lock (Showing)
            {
                Showing.Add(this);
            }
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Here Hide takes the dialog off Showing, so a later Dismiss does nothing. In Android a
        /// hidden dialog still counts as shown, and Dismiss still runs OnStop and the dismiss
        /// listener.
        /// </summary>
        public virtual void Hide()
        {
            if (IsShowing)
            {
                IsShowing = false;
                lock (Showing)
                {
                    Showing.Remove(this);
                }
            }
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            lock (Showing)
            {
                Showing.Remove(this);
            }
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            StandInOnDismiss?.Invoke(this);
        }

        public virtual void Cancel()
        {
            if (IsShowing)
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
                StandInOnCancel?.Invoke(this);
            }
            Dismiss();
        }

        public void SetCancelable(bool flag)
        {
            StandInCancelable = flag;
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
            if (cancel)
            {
                StandInCancelable = true;
            }
            StandInCanceledOnTouchOutside = cancel;
        }

        public virtual void SetTitle(string title)
        {
            StandInTitle = title;
        }

        public virtual void SetTitle(int titleId)
        {
            StandInTitle = Context.GetString(titleId);
        }

        public void SetContentView(View view)
        {
            StandInContentView = view;
        }

        public void SetContentView(int layoutResID)
        {
            StandInContentView = LayoutInflater.From(Context).Inflate(layoutResID, null);
        }

        public virtual View FindViewById(int id)
        {
            return StandInContentView?.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        /// <summary>The Back key: closes an open context menu, else cancels the top dialog when it is cancelable. False when neither is showing.</summary>
        public static bool StandInBack()
        {
            if (Android.StandIn.StandInContextMenu.Showing != null)
            {
                Android.StandIn.StandInContextMenu.Showing = null;
                return true;
            }
            Dialog top;
            lock (Showing)
            {
                top = Showing.Count > 0 ? Showing[Showing.Count - 1] : null;
            }
            if (top == null)
            {
                return false;
            }
            if (top.StandInCancelable)
            {
                top.Cancel();
            }
            return true;
        }

        /// <summary>A touch outside the top dialog: cancels it when CanceledOnTouchOutside.</summary>
        public static bool StandInTouchOutside()
        {
            Dialog top;
            lock (Showing)
            {
                top = Showing.Count > 0 ? Showing[Showing.Count - 1] : null;
            }
            if (top == null || !top.StandInCanceledOnTouchOutside || !top.StandInCancelable)
            {
                return false;
            }
            top.Cancel();
            return true;
        }

        /// <summary>Removes the dialogs of a finished activity without raising events (their window is gone).</summary>
        public static void StandInRemoveFor(Context activity)
        {
            lock (Showing)
            {
                foreach (var dialog in Showing.ToArray())
                {
                    if (ReferenceEquals(dialog.Context, activity) || ReferenceEquals(dialog.OwnerActivity, activity))
                    {
                        dialog.IsShowing = false;
                        Showing.Remove(dialog);
                    }
                }
            }
        }
    }
}
