// Stand-in for the Android host (Android.Widget layouts, RadioGroup, pickers, ProgressBar): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Android.StandIn.UiXml.Get(attrs, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }

        /// <summary>
        /// This stub ignores the gravity, unlike Android, which stores it and lays out the children
        /// with it.
        /// </summary>
        public void SetGravity(GravityFlags gravity)
        {
        }

        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This stub never scrolls and always returns true, unlike Android, which scrolls to the
        /// top or bottom.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction)
        {
            return true;
        }

        public void ScrollTo(int x, int y)
        {
        }

        public void SmoothScrollTo(int x, int y)
        {
        }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class Space : View
    {
        public Space(Context context) : base(context)
        {
        }

        public Space(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Space(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Space(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Indeterminate = Android.StandIn.UiXml.Get(attrs, "indeterminate") != "false";
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool Indeterminate { get; set; } = true;

        /// <summary>
        /// Progress is not clamped here, unlike Android, which keeps it between 0 and Max.
        /// </summary>
        public int Progress { get; set; }

        public int SecondaryProgress { get; set; }

        public int Max { get; set; } = 100;
    }

    public partial class RadioGroup : LinearLayout
    {
        private int checkedId = -1;
        private int pendingId = -1;
        private bool protect;
        private IOnCheckedChangeListener listener;

        public RadioGroup(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (Android.StandIn.UiXml.Get(attrs, "orientation") == null)
            {
                Orientation = Orientation.Vertical;
            }
            int id = Android.StandIn.UiXml.ResourceId(attrs, "checkedButton");
            pendingId = id == 0 ? -1 : id;
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int CheckedRadioButtonId => checkedId;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            this.listener = listener;
        }

        /// <summary>Checks the radio button with that id (unchecking the others) and raises CheckedChange.</summary>
        public void Check(int id)
        {
            if (id != -1 && id == checkedId)
            {
                return;
            }
            if (checkedId != -1)
            {
                SetCheckedStateForView(checkedId, false);
            }
            if (id != -1)
            {
                SetCheckedStateForView(id, true);
            }
            SetCheckedId(id);
        }

        public void ClearCheck()
        {
            Check(-1);
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is RadioButton button)
            {
                if (button.Checked)
                {
                    protect = true;
                    if (checkedId != -1)
                    {
                        SetCheckedStateForView(checkedId, false);
                    }
                    protect = false;
                    SetCheckedId(button.Id);
                }
                else if (pendingId != -1 && button.Id == pendingId)
                {
                    pendingId = -1;
                    Check(button.Id);
                }
            }
        }

        internal void StandInChildChecked(RadioButton button, bool isChecked)
        {
            if (protect || !isChecked)
            {
                return;
            }
            protect = true;
            if (checkedId != -1 && checkedId != button.Id)
            {
                SetCheckedStateForView(checkedId, false);
            }
            protect = false;
            SetCheckedId(button.Id);
        }

        /// <summary>
        /// This stub searches only the direct children, unlike Android, which finds the button at
        /// any depth.
        /// </summary>
        private void SetCheckedStateForView(int viewId, bool @checked)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton button && button.Id == viewId)
                {
                    protect = true;
                    button.Checked = @checked;
                    protect = false;
                    return;
                }
            }
        }

        private void SetCheckedId(int id)
        {
            checkedId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, id));
        }

        public partial interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(RadioGroup group, int checkedId)
            {
                Group = group;
                CheckedId = checkedId;
            }

            public RadioGroup Group { get; private set; }

            public int CheckedId { get; private set; }
        }
    }

    public partial class DatePicker : FrameLayout
    {
        private DateTime date = DateTime.Today;
        private IOnDateChangedListener listener;

        public DatePicker(Context context) : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Year => date.Year;

        /// <summary>Zero-based month, as on Android.</summary>
        public int Month => date.Month - 1;

        public int DayOfMonth => date.Day;

        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
        {
            date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            listener = onDateChangedListener;
        }

        /// <summary>
        /// MinDate and MaxDate are not enforced here, unlike Android, which clamps the date to
        /// them.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            var value = new DateTime(year, month + 1, dayOfMonth);
            if (value == date)
            {
                return;
            }
            date = value;
            listener?.OnDateChanged(this, Year, Month, DayOfMonth);
            DateChanged?.Invoke(this, new DateChangedEventArgs(Year, Month, DayOfMonth));
        }

        /// <summary>The user picks a date.</summary>
        public void StandInSet(DateTime value)
        {
            UpdateDate(value.Year, value.Month - 1, value.Day);
        }

        public partial interface IOnDateChangedListener : IJavaObject
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
        }

        public partial class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; private set; }

            public int MonthOfYear { get; private set; }

            public int DayOfMonth { get; private set; }
        }
    }

    public partial class TimePicker : FrameLayout
    {
        private int hour = DateTime.Now.Hour;
        private int minute = DateTime.Now.Minute;

        public TimePicker(Context context) : base(context)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TimePicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TimePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Hour
        {
            get { return hour; }
            set { SetTime(value, minute); }
        }

        public int Minute
        {
            get { return minute; }
            set { SetTime(hour, value); }
        }

        public Java.Lang.Integer CurrentHour
        {
            get { return Java.Lang.Integer.ValueOf(hour); }
            set { Hour = (int)value; }
        }

        public Java.Lang.Integer CurrentMinute
        {
            get { return Java.Lang.Integer.ValueOf(minute); }
            set { Minute = (int)value; }
        }

        public bool Is24HourView { get; private set; }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;

        public void SetIs24HourView(Java.Lang.Boolean is24HourView)
        {
            Is24HourView = is24HourView != null && is24HourView.BooleanValue();
        }

        /// <summary>The user picks a time.</summary>
        public void StandInSet(int hourOfDay, int minuteOfHour)
        {
            SetTime(hourOfDay, minuteOfHour);
        }

        private void SetTime(int hourOfDay, int minuteOfHour)
        {
            if (hourOfDay == hour && minuteOfHour == minute)
            {
                return;
            }
            hour = hourOfDay;
            minute = minuteOfHour;
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(hour, minute));
        }

        public partial class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; private set; }

            public int Minute { get; private set; }
        }
    }

    public partial class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context)
        {
        }

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected NumberPicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This stub stores any value, unlike Android's setter, which keeps the value within
        /// MinValue..MaxValue.
        /// </summary>
        public int Value { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public bool WrapSelectorWheel { get; set; }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        /// <summary>The user picks a value (raises ValueChanged).</summary>
        public void StandInSet(int value)
        {
            int old = Value;
            Value = Math.Max(MinValue, Math.Min(MaxValue, value));
            if (old != Value)
            {
                ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, Value));
            }
        }

        public partial class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal)
            {
                OldVal = oldVal;
                NewVal = newVal;
            }

            public int OldVal { get; private set; }

            public int NewVal { get; private set; }
        }
    }
}
