/*
 * Asks for a required reason before forcing a check-out, with rejection or cancellation wording
 * chosen by IsRechazo. Open sets IsRechazo before Show, and OnCreateDialog reads it for the hint,
 * title, message and icon. OK accepts only non-blank text, passing the trimmed reason to
 * OnForceCheckOut before dismissing. Cancel dismisses and then raises OnCancelCheckOut.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid.PopUp
{
    public class ForceCheckOutDialog : Android.Support.V4.App.DialogFragment
    {
        private Button Positive;
        private Button Negative;

        /// <summary>
        /// Set only through Open's initializer, so it is in place before OnCreateDialog reads it.
        /// </summary>
        public bool IsRechazo { get; private set; }

        public OnForceHandler OnForceCheckOut { get; private set; }
        public EventHandler<DialogClickEventArgs> OnCancelCheckOut { get; private set; }
        public EditText Input { get; private set; }

        public ForceCheckOutDialog(OnForceHandler handler, EventHandler<DialogClickEventArgs> cancelHandler)
        {
            OnForceCheckOut = handler;
            OnCancelCheckOut = cancelHandler;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View container = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_force_checkout, null);

            Input = container.FindViewById<EditText>(Resource.Id.txtFrechazo);
            Input.SetHint(IsRechazo ? Resource.String.hint_dialot_rechazo : Resource.String.hint_dialot_cancel);
            Cancelable = false;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity)
            .SetTitle(IsRechazo? Resource.String.title_dialog_rechazo : Resource.String.title_dialog_cancel)
            .SetMessage(IsRechazo? Resource.String.message_dialog_rechazo : Resource.String.message_dialog_cancel)
            .SetPositiveButton(Android.Resource.String.Yes, (a, b) => { })
            .SetNegativeButton(Android.Resource.String.Cancel, (a, b) => { })
            .SetCancelable(false)
            .SetView(container)
            .SetIcon(Cls_Utils.GetDrawable(Activity, IsRechazo ? Resource.Drawable.icon_rechazos : Resource.Drawable.icon_cancel, Resource.Drawable.default_unset));
            AlertDialog dialog = builder.Create();
            dialog.ShowEvent += (object sender, EventArgs e) =>
            {
                var alert = (AlertDialog)sender;
                Positive = alert.GetButton((int)DialogButtonType.Positive);
                Negative = alert.GetButton((int)DialogButtonType.Negative);

                // Dropping the default listeners keeps the dialog open when OK is pressed with an
                // empty reason.
                Positive.SetOnClickListener(null);
                Negative.SetOnClickListener(null);

                Positive.Click += (object a, EventArgs b) =>
                {
                    // Trimming makes blank input count as empty: "  " becomes "", shows the toast
                    // and returns with the dialog still open.
                    string motivo = Input.EditableText.ToString().Trim();
                    if (string.IsNullOrEmpty(motivo))
                    {
                        Cls_Utils.Toast(Activity, Resource.String.message_dialog_error, ToastLength.Long);
                        return;
                    }
                    OnForceCheckOut?.Invoke(motivo);
                    Dismiss();
                };
                Negative.Click += (object element, EventArgs args) =>
                {
                    // The dialog is closed before the handler runs; Open passes null here when no
                    // handler is given, hence the null-conditional call.
                    DismissAllowingStateLoss();
                    OnCancelCheckOut?.Invoke(this, new DialogClickEventArgs(0));
                };
            };
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);
            dialog.Show();

            return dialog;
        }

        public static void Open(BaseActivity context, bool pIsRechazo, OnForceHandler handler, EventHandler<DialogClickEventArgs> cancelHandler = null)
        {
            new ForceCheckOutDialog(handler, cancelHandler) { IsRechazo = pIsRechazo }.Show(context.SupportFragmentManager, "ForceCheckOutDialogDialog");
        }


        /// <summary>
        /// Receives the trimmed, non-empty reason typed into Input.
        /// </summary>
        public delegate void OnForceHandler(string motivo);
    }
}
