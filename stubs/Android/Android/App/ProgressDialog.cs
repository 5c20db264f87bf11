// Stand-in for the Android host (Android.App.ProgressDialog): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public enum ProgressDialogStyle
    {
        Spinner = 0,
        Horizontal = 1
    }

    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public ProgressDialog(Context context, int theme) : base(context, theme)
        {
        }

        protected ProgressDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Progress { get; set; }

        public int Max { get; set; } = 100;

        public bool Indeterminate { get; set; } = true;

        public ProgressDialogStyle StandInStyle { get; private set; }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
            StandInStyle = style;
            if (style == ProgressDialogStyle.Horizontal)
            {
                Indeterminate = false;
            }
        }

        public void IncrementProgressBy(int diff)
        {
            Progress += diff;
        }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            return Show(context, title, message, false);
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Indeterminate = indeterminate;
            dialog.Show();
            return dialog;
        }
    }
}
