using System;
using Android.App;
using Android.OS;
using Android.Views;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Date chooser of the main list. OK hands the chosen day, at the current time of day, to the
    /// callback; cancel does nothing.
    /// </summary>
    public class DatePicker : DialogFragment
    {
        public const string DatePickerTag = "_DatePicker";

        private int ResTitle;
        private Action<DateTime> OnDateSelected;

        public static DatePicker NewInstance(int resTitle, Action<DateTime> onDateSelected)
        {
            return new DatePicker
            {
                ResTitle = resTitle,
                OnDateSelected = onDateSelected
            };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(Activity).Inflate(Resource.Layout.DatePickerView, null);
            var picker = view.FindViewById<Android.Widget.DatePicker>(Resource.Id.datePicker);
            // The layout also holds a time picker; only the date is asked for here, so that part
            // is hidden.
            Cls_Utils.Gone(view.FindViewById(Resource.Id.llTimePicker));

            // DatePicker months are zero-based.
            var today = DateTime.Now;
            picker.UpdateDate(today.Year, today.Month - 1, today.Day);

            return new AlertDialog.Builder(Activity)
                .SetTitle(ResTitle)
                .SetView(view)
                .SetPositiveButton(Android.Resource.String.Ok, (a, b) =>
                {
                    // The time is read when OK is tapped, not when the dialog opened. Callers that
                    // need only the day, like NewTarea, drop it with .Date.
                    var now = DateTime.Now;
                    // The picker's Month is zero-based, so 0 (January) becomes 1.
                    OnDateSelected?.Invoke(new DateTime(picker.Year, picker.Month + 1, picker.DayOfMonth, now.Hour, now.Minute, now.Second));
                })
                .SetNegativeButton(Android.Resource.String.Cancel, (a, b) => { })
                .Create();
        }
    }
}
