/*
 * A question row for numeric answers, built on QuestionView. Its content layout is inflated into
 * itself during construction, and its controls are found once inflation finishes. The value field
 * is then set up for decimal input, and the caret button is wired to open a single-choice dialog.
 */
using Android.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace SiProven.Droid.UI
{
    [Android.Runtime.Register("oblero.droid.ui." + nameof(NumericQuestionView))]
    public class NumericQuestionView : QuestionView
    {
        /// <summary>
        /// Set in Bind, so these are null until OnFinishInflate has run.
        /// </summary>
        public ImageView _btnNumericCarret { get; private set; }
        public EditText _txtQuestionValue { get; private set; }
        public LinearLayout _numericContainer { get; private set; }

        public NumericQuestionView(Context context) : base(context)
        {
        }

        public NumericQuestionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NumericQuestionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Inflates with this view as root, so the layout's views become its children. It is
        /// called once, from the QuestionView constructors through virtual dispatch.
        /// </summary>
        public override void OnCreate()
        {
            Inflate(Context, Resource.Layout.NumericQuestionView, this);
        }

        public override void Bind()
        {
            _btnNumericCarret = FindViewById<ImageView>(Resource.Id.btnNumericCarret);
            _txtQuestionValue = FindViewById<EditText>(Resource.Id.txtQuestionValue);
            _numericContainer = FindViewById<LinearLayout>(Resource.Id.numericContainer);
        }

        public override void Init()
        {
            // The number class with the decimal flag lets the keyboard enter a decimal point.
            _txtQuestionValue.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal;
            _txtQuestionValue.Gravity = GravityFlags.CenterHorizontal;
            // Subscribed here, so Init should run only once, or the handler would be added again.
            _btnNumericCarret.Click += OnCarretClick;
        }

        private void OnCarretClick(object sender, EventArgs e)
        {
            // Option index 1 starts checked. SetCancelable(false) stops back presses and outside
            // taps from closing the dialog, so it closes only through OK or Cancel.
            new AlertDialog.Builder(Context).SetTitle("Sample")
                .SetSingleChoiceItems(new string[] { "Opcion 1", "Opcion 2", "Opcion 3", "Opcion 4", "Opcion 5" }, 1, (s1, dialogArgs) =>
                {
                }).SetPositiveButton(Context.GetString(Android.Resource.String.Ok), (a, b) =>
                {
                }).SetNegativeButton(Context.GetString(Android.Resource.String.Cancel), (a, b) =>
                {
                }).SetCancelable(false).Show();
        }
    }
}
