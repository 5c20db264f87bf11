/*
 * Asks the user for a template name, with the current name filled in. A blank entry shows a toast
 * and keeps the dialog open. Any other entry is trimmed and passed to the handler, and the dialog
 * closes. Open is the entry point; the screen and the handler exist only in fields set by the
 * constructor.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Application;
using static SiProven.Droid.FrameWork.Cls_Utils;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace SiProven.Droid.PopUp
{
    public class ProcessTemplateNameDialog : BaseDialog
    {
        /// <summary>
        /// Receives the trimmed, non-blank name; if it is null, a valid name only closes the
        /// dialog.
        /// </summary>
        private OnMessageHandler MessageHandler;
        private BaseActivity BaseActivity;

        public string CurrentName { get; set; }

        public ProcessTemplateNameDialog(BaseActivity _context, string _currentName, OnMessageHandler _handler)
        {
            this.MessageHandler = _handler;
            this.BaseActivity = _context;
            CurrentName = _currentName;
        }

        // The fragment manager recreates a shown dialog (rotation, restore) with this constructor;
        // it has lost the screen and the handler, so it closes.
        public ProcessTemplateNameDialog()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // State loss is allowed because this can run while the activity is being restored.
            if (BaseActivity == null) DismissAllowingStateLoss();
        }

        public delegate void OnMessageHandler(string message);
        public OnMessageHandler OnMessage { get; private set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog__process_name, null);
            EditText _input = view.FindViewById<EditText>(Resource.Id.etx_nombre);
            _input.Text = CurrentName;
            this.Cancelable = false;
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            // Both buttons get empty handlers here. Cancel closes through the normal AlertDialog
            // behaviour, while the real handling of the positive button is attached once the
            // dialog is shown.
            builder.SetTitle(Resource.String.title_plantilla_nombre)
                .SetMessage(Resource.String.text_plantilla_nombre)
                .SetPositiveButton(Android.Resource.String.Yes, (a, b) => { })
                .SetNegativeButton(Android.Resource.String.Cancel, (a, b) => { })
                .SetCancelable(false)
                .SetView(view)
                .SetIcon(GetDrawable(BaseActivity, Resource.Drawable.templates, Resource.Color.colorPrimaryDark));

            AlertDialog dialog = builder.Create();
            // Buttons exist only after the dialog is shown, so the click is hooked in ShowEvent.
            // It replaces the button's own listener, which is what lets the dialog stay open when
            // the name is invalid.
            dialog.ShowEvent += (sender, e) => 
            {
                ((AlertDialog)sender).GetButton((int)DialogButtonType.Positive).Click += (a, b) =>
                {
                    // Surrounding spaces are removed, so "  Ruta  " is passed on as "Ruta" and a
                    // name made only of spaces is rejected.
                    string nombre = _input.EditableText.ToString().Trim();
                    if (string.IsNullOrWhiteSpace(nombre))
                    {
                        Toast(this.Activity, Resource.String.label_invalid_template_name, ToastLength.Long);
                        return;
                    }

                    MessageHandler?.Invoke(nombre);
                    // The handler runs before the dialog closes, so any prompt it opens appears
                    // while this dialog is still up.
                    Dismiss();
                };
            };

            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);
            dialog.Show();
            return dialog;
        }


        /// <summary>
        /// Shows a new instance under a fixed fragment tag; the handler may be omitted.
        /// </summary>
        public static void Open(BaseActivity _context, string currentName, OnMessageHandler _handler = null)
        {
            ProcessTemplateNameDialog dialog = new ProcessTemplateNameDialog(_context, currentName, _handler);
            dialog.Show(_context.SupportFragmentManager, "_ProcessTemplateNameDialog");
        }

        



    }
}
