/*
 * Defines three survey row holders. ListOptionHolder exposes an action button and a delete button
 * and enables or disables both together. AlphaNumericHolder wires a text watcher and an editor
 * action listener to its EditText. NumericHolder extends it with a numeric keyboard, centred text
 * and a container and caret that follow the same enabled state.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class ListOptionHolder : BaseEncuestaHolder
    {
        public Button Button { get; private set; }
        public ImageButton ButtonEliminar { get; set; }

        public ListOptionHolder(View itemView, int activityId) : base(itemView, activityId)
        {
            Button = itemView.FindViewById<Button>(Resource.Id.btnAction);
            ButtonEliminar = itemView.FindViewById<ImageButton>(Resource.Id.deleteButton);
        }

        public override void Toggle(bool state)
        {
            // Both buttons take the same state, so the layout must contain deleteButton for this
            // to run.
            Button.Enabled = ButtonEliminar.Enabled = state;
        }
    }

    public class NumericHolder : AlphaNumericHolder
    {
        public ImageView Carret { get; private set; }
        public LinearLayout NumericContainer { get; private set; }

        public NumericHolder(View itemView, int activityId, SiProVenTextListener watcher) : base(itemView, activityId, watcher)
        {
            Carret = itemView.FindViewById<ImageView>(Resource.Id.ejemploCarretLiv);
            NumericContainer = itemView.FindViewById<LinearLayout>(Resource.Id.linearLayout1);
            // ClassNumber with the decimal flag allows digits and a decimal point but no sign.
            Content.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            Content.Gravity = GravityFlags.CenterHorizontal;
        }

        public override void Toggle(bool state)
        {
            // The base call sets the EditText first, and the container and caret then follow the
            // same state.
            base.Toggle(state);
            NumericContainer.Enabled = state;
            Carret.Enabled = Carret.Clickable = state;
        }
    }
    public class AlphaNumericHolder : BaseEncuestaHolder, TextView.IOnEditorActionListener
    {
        public Pregunta Question { get; set; }
        public EditText Content { get; private set; }
        public SiProVenTextListener TextListener { get; set; }

        public AlphaNumericHolder(View itemView, int activityId, SiProVenTextListener watcher) : base(itemView, activityId)
        {
            Content = itemView.FindViewById<EditText>(Resource.Id.texto);
            TextListener = watcher;
            // The watcher passed in here is the one registered, so assigning TextListener later
            // does not change what listens to Content.
            Content.AddTextChangedListener(TextListener);
            Content.SetOnEditorActionListener(this);
        }

        public override void Toggle(bool state)
        {
            Content.Enabled = Content.Clickable = state;
        }

        /// <summary>
        /// For the Next action, when a forward focusable view exists, returns true only if
        /// RequestFocus fails. Every other case returns false, so the default editor handling still
        /// runs.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            if (actionId == Android.Views.InputMethods.ImeAction.Next)
            {
                if (v.FocusSearch(FocusSearchDirection.Forward) != null)
                {
                    if (!v.RequestFocus(FocusSearchDirection.Forward))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
    }
}
