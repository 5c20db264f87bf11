// Stand-in for the Android host (Android.Support.V4.App.DialogFragment): written from this app's calls.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;
        public const int StyleNoInput = 3;

        private bool dismissed;
        private bool cancelable = true;

        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        public int Theme { get; private set; }

        public bool Cancelable
        {
            get
            {
                return cancelable;
            }
            set
            {
                cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        /// <summary>
        /// The style is ignored and only the theme is kept, unlike the real DialogFragment, which
        /// applies StyleNoTitle and the other styles.
        /// </summary>
        public void SetStyle(int style, int theme)
        {
            Theme = theme;
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity, Theme);
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed)
            {
                DismissInternal();
            }
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        /// <summary>Adds the fragment and shows its dialog: OnAttach, OnCreate, OnCreateDialog, OnCreateView, OnViewCreated, OnActivityCreated, OnStart (shows the dialog), OnResume.</summary>
        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        public void Dismiss()
        {
            DismissInternal();
        }

        public void DismissAllowingStateLoss()
        {
            DismissInternal();
        }

        private void DismissInternal()
        {
            if (dismissed)
            {
                return;
            }
            dismissed = true;
            Dialog?.Dismiss();
            if (IsAdded)
            {
                FragmentManager?.BeginTransaction().Remove(this).Commit();
            }
        }

        /// <summary>Between OnCreate and OnCreateView (as the support library's layout inflater step).</summary>
        internal void StandInCreateDialog()
        {
            if (!ShowsDialog)
            {
                return;
            }
            Dialog = OnCreateDialog(null);
        }

        /// <summary>At OnActivityCreated: the view becomes the dialog's content and the dialog reports dismiss/cancel to the fragment.</summary>
        internal void StandInAttachDialog()
        {
            if (Dialog == null)
            {
                return;
            }
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
            Dialog.OwnerActivity ??= Activity;
            Dialog.SetCancelable(cancelable);
            Dialog.StandInOnDismiss = d => OnDismiss(d);
            Dialog.StandInOnCancel = d => OnCancel(d);
        }

        internal void StandInShowDialog()
        {
            if (Dialog != null && !dismissed)
            {
                Dialog.Show();
            }
        }

        internal void StandInHideDialog()
        {
            Dialog?.Hide();
        }
    }
}
