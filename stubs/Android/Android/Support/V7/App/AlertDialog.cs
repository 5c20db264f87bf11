// Stand-in for the Android host (Android.Support.V7.App.AlertDialog): written from this app's calls; it shows an Android.App.AlertDialog.
using System;
using Android.Content;

namespace Android.Support.V7.App
{
    public partial class AlertDialog : Java.Lang.Object
    {
        /// <summary>
        /// Unlike the support library's dialog, this one is no Dialog subclass; it wraps the
        /// framework dialog that is shown.
        /// </summary>
        internal AlertDialog(Android.App.AlertDialog shown)
        {
            Dialog = shown;
        }

        /// <summary>The framework dialog that is shown (in Android.App.Dialog.Showing).</summary>
        public Android.App.AlertDialog Dialog { get; }

        public void Dismiss()
        {
            Dialog.Dismiss();
        }

        public partial class Builder : Java.Lang.Object
        {
            private readonly Android.App.AlertDialog.Builder inner;

            public Builder(Context context)
            {
                inner = new Android.App.AlertDialog.Builder(context);
            }

            public Builder SetCancelable(bool cancelable)
            {
                inner.SetCancelable(cancelable);
                return this;
            }

            public Builder SetTitle(string title)
            {
                inner.SetTitle(title);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                inner.SetPositiveButton(text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                inner.SetNegativeButton(text, handler);
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                inner.SetSingleChoiceItems(items, checkedItem, handler);
                return this;
            }

            public AlertDialog Show()
            {
                return new AlertDialog(inner.Show());
            }
        }
    }
}
