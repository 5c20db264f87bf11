using Android.Views;
using Android.Widget;
using SiProven.Droid.Events;
using SiProVen.Shared.Entities;
using System;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Yes/no row backed by a radio group; every child button reports its position and whether the
    /// yes button was clicked.
    /// </summary>
    public class SiNoHolder : BaseEncuestaHolder
    {
        public Action<OnSiNoChangedEventArgs> SinoChangedListener { get; private set; }
        public RadioGroup SiNo { get; private set; }

        public SiNoHolder(View itemView, int activityId,
            Action<OnSiNoChangedEventArgs> changeListener) : base(itemView, activityId)
        {
            SiNo = itemView.FindViewById<RadioGroup>(Resource.Id.SiNo);
            for (int i = 0; i < SiNo.ChildCount; i++)
            {
                SiNo.GetChildAt(i).Click += (sender, e) =>
                {
                    // Click is used rather than a check-changed event, so Bind's programmatic
                    // Check calls do not raise the listener.
                    changeListener(new OnSiNoChangedEventArgs
                    {
                        Position = AdapterPosition,
                        Value = ((sender as RadioButton).Id == Resource.Id.rdbYes)
                    });
                };
            }
        }

        public void Bind(Pregunta pregunta, Action valueNotValid = null)
        {
            string answer = pregunta.GetAnswer();
            if (!string.IsNullOrEmpty(answer))
            {
                // Only "0" and "1" are accepted answers; anything else, or an empty answer, clears
                // both buttons and calls valueNotValid.
                if ("0".Equals(answer))
                {
                    CheckNo();
                }
                else if ("1".Equals(answer))
                {
                    CheckYes();
                }
                else
                {
                    valueNotValid?.Invoke();
                    SiNo.ClearCheck();
                }
            }
            else
            {
                valueNotValid?.Invoke();
                SiNo.ClearCheck();
            }
        }

        public void CheckYes() { SiNo.Check(Resource.Id.rdbYes); }
        public void CheckNo() { SiNo.Check(Resource.Id.rdbNo); }

        /// <summary>
        /// Enables or disables each radio button individually, since disabling the group alone
        /// leaves its children clickable.
        /// </summary>
        public override void Toggle(bool state)
        {
            for (int i = 0; i < SiNo.ChildCount; i++)
            {
                SiNo.GetChildAt(i).Enabled = state;
            }
        }
    }
}
