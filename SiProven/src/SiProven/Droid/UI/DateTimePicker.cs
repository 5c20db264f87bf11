/*
 * Shows a dialog for answering a date or date-and-time question and reports the chosen value
 * through the SelectDate event. A caller sets Pregunta, and optionally Current and Position, then
 * calls Open. Open inflates the picker layout, hides the time section for date-only questions and
 * preloads any existing answer. On OK it builds a DateTime from the pickers and raises the event
 * with that value and Position.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Events;
using SiProVen.Shared.Entities;
using System;
using Cls_Utils = SiProven.Droid.FrameWork.Cls_Utils;

namespace SiProven.Droid.UI
{
    public class DateTimePicker
    {
        private readonly Context _context;
        public Pregunta Pregunta { get; set; }
        public int Position { get; set; }
        /// <summary>
        /// Existing answer as text. It must match dd-MM-yyyy for Fecha questions and dd-MM-yyyy
        /// HH:mm:ss otherwise, or ParseExact in Open throws.
        /// </summary>
        public string Current { get; set; }
        public event EventHandler<OnSelectDateTimeEventArgs> SelectDate;

        public DateTimePicker(Context context)
        {
            _context = context;
        }

        public void Open()
        {
            View view = View.Inflate(_context, Resource.Layout.DatePickerView, null);
            DatePicker _datePicker = view.FindViewById<DatePicker>(Resource.Id.datePicker);
            TimePicker _timePicker = view.FindViewById<TimePicker>(Resource.Id.timePicker);
            View _llTimePicker = view.FindViewById(Resource.Id.llTimePicker);

            if (Pregunta.TipoRespuesta == Pregunta.Type.Fecha)
            {
                Cls_Utils.Gone(_llTimePicker);
            }
            else
            {
                Cls_Utils.Visible(_llTimePicker);
            }

            if (!string.IsNullOrEmpty(Current))
            {
                // The null format provider makes ParseExact use the current culture. Android's
                // DatePicker counts months from 0, so month 3 is passed as 2.
                var oDate = DateTime.ParseExact(Current, Pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "dd-MM-yyyy" : "dd-MM-yyyy HH:mm:ss", null);
                _datePicker.UpdateDate(oDate.Year, oDate.Month - 1, oDate.Day);
                if (Pregunta.TipoRespuesta == Pregunta.Type.FechaHora)
                {
                    // Hour and Minute exist from API 23 (M). Older versions only have CurrentHour
                    // and CurrentMinute, which take Java Integer objects.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        _timePicker.Hour = oDate.Hour;
                        _timePicker.Minute = oDate.Minute;
                    }
                    else
                    {
                        _timePicker.CurrentHour = Java.Lang.Integer.ValueOf(oDate.Hour);
                        _timePicker.CurrentMinute = Java.Lang.Integer.ValueOf(oDate.Minute);
                    }
                }
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(_context);
            builder.SetTitle(_context.GetString(Resource.String.frag_report_datepicker_title)).SetView(view)
                .SetPositiveButton(Android.Resource.String.Ok, (a, b) =>
                {
                    // Months are converted back by adding 1, and seconds are fixed at 0. The time
                    // part is read from the time picker even for Fecha questions, where that
                    // section is hidden.
                    DateTime selectedDateTime = new DateTime(_datePicker.Year,
                                                                _datePicker.Month + 1,
                                                                _datePicker.DayOfMonth,
                                                                Build.VERSION.SdkInt >= BuildVersionCodes.M ? _timePicker.Hour : (int)_timePicker.CurrentHour,
                                                                Build.VERSION.SdkInt >= BuildVersionCodes.M ? _timePicker.Minute : (int)_timePicker.CurrentMinute,
                                                                0);
                    // Position is passed back so the listener can tell which question the value
                    // belongs to.
                    SelectDate?.Invoke(this, new OnSelectDateTimeEventArgs
                    {
                        Date = selectedDateTime,
                        Position = Position
                    });
                })
                .SetNegativeButton(Android.Resource.String.Cancel, (a, b) =>
                {
                });

            builder.Show();
        }
    }
}
