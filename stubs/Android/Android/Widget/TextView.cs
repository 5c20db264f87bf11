// Stand-in for the Android host (Android.Widget.TextView, EditText, Button, CompoundButton, CheckBox, RadioButton, Switch, AutoCompleteTextView): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public partial class TextView : View
    {
        private string text = string.Empty;
        private Java.Lang.ICharSequence formatted;
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        private IOnEditorActionListener editorActionListener;
        private Android.StandIn.StandInEditable editable;
        private readonly Android.Graphics.Drawables.Drawable[] compoundDrawables = new Android.Graphics.Drawables.Drawable[4];

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Setting it raises BeforeTextChanged, TextChanged and AfterTextChanged (and the watchers).</summary>
        public string Text
        {
            get { return text; }
            set { StandInSetText(value, null); }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return formatted ?? new SpannableString(text); }
            set { StandInSetText(value?.ToString(), value); }
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        public GravityFlags Gravity { get; set; }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

        public Android.Graphics.Typeface Typeface { get; set; }

        public int CompoundDrawablePadding { get; set; }

        public float TextSize { get; set; } = 14f;

        public Android.Graphics.Color? StandInTextColor { get; private set; }

        public int StandInTextAppearance { get; private set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public IEditable EditableText => editable ??= new Android.StandIn.StandInEditable(this);

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>A user types the text: focuses the field and sets its text (raising the text events). False when disabled or not shown.</summary>
        public bool StandInType(string value)
        {
            if (!Enabled || !IsShown)
            {
                return false;
            }
            RequestFocus();
            Text = value;
            return true;
        }

        public void SetText(string value)
        {
            Text = value;
        }

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        public void SetText(Java.Lang.ICharSequence value, BufferType type)
        {
            TextFormatted = value;
        }

        public int Length()
        {
            return text.Length;
        }

        public void Append(string value)
        {
            Text = text + value;
        }

        private void StandInSetText(string value, Java.Lang.ICharSequence asFormatted)
        {
            string old = text;
            string now = value ?? string.Empty;
            var before = new SpannableString(old);
            foreach (var watcher in watchers.ToArray())
            {
                watcher.BeforeTextChanged(before, 0, old.Length, now.Length);
            }
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(before, 0, old.Length, now.Length));
            text = now;
            formatted = asFormatted;
            var after = new SpannableString(now);
            OnTextChanged(after, 0, old.Length, now.Length);
            foreach (var watcher in watchers.ToArray())
            {
                watcher.OnTextChanged(after, 0, old.Length, now.Length);
            }
            TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, old.Length, now.Length));
            foreach (var watcher in watchers.ToArray())
            {
                watcher.AfterTextChanged(EditableText);
            }
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(EditableText));
        }

        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        public void RemoveTextChangedListener(ITextWatcher watcher)
        {
            watchers.Remove(watcher);
        }

        public void SetOnEditorActionListener(IOnEditorActionListener l)
        {
            editorActionListener = l;
        }

        /// <summary>The keyboard's action key (Next, Done, Search ...), as a user would press it.</summary>
        public bool StandInEditorAction(ImeAction action)
        {
            bool handled = false;
            if (editorActionListener != null)
            {
                handled = editorActionListener.OnEditorAction(this, action, null);
            }
            if (!handled && EditorAction != null)
            {
                var args = new EditorActionEventArgs(true, action, null);
                EditorAction(this, args);
                handled = args.Handled;
            }
            if (!handled)
            {
                handled = OnEditorActionDefault(action);
            }
            return handled;
        }

        internal virtual bool OnEditorActionDefault(ImeAction action)
        {
            if (action == ImeAction.Next)
            {
                var next = FocusSearch(FocusSearchDirection.Forward);
                return next != null && next.RequestFocus();
            }
            return false;
        }

        public void SetHint(int resid)
        {
            Hint = Context.GetString(resid);
        }

        public void SetError(string error)
        {
            Error = error;
        }

        public void SetTextColor(Android.Graphics.Color color)
        {
            StandInTextColor = color;
        }

        public void SetTextAppearance(Context context, int resId)
        {
            StandInTextAppearance = resId;
        }

        public void SetTextAppearance(int resId)
        {
            StandInTextAppearance = resId;
        }

        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style)
        {
            Typeface = tf;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetSingleLine(bool singleLine)
        {
            MaxLines = singleLine ? 1 : int.MaxValue;
        }

        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables()
        {
            return (Android.Graphics.Drawables.Drawable[])compoundDrawables.Clone();
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
        {
            compoundDrawables[0] = left;
            compoundDrawables[1] = top;
            compoundDrawables[2] = right;
            compoundDrawables[3] = bottom;
        }

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Android.Graphics.Drawables.Drawable start, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable end, Android.Graphics.Drawables.Drawable bottom)
        {
            SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            SetCompoundDrawablesWithIntrinsicBounds(StandInDrawable(left), StandInDrawable(top), StandInDrawable(right), StandInDrawable(bottom));
        }

        private Android.Graphics.Drawables.Drawable StandInDrawable(int id)
        {
            return id == 0 ? null : Android.Support.V4.Content.ContextCompat.GetDrawable(Context, id);
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }

        public partial interface IOnEditorActionListener : IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; private set; }

            public KeyEvent Event { get; private set; }
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            StandInInit();
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            StandInInit();
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            StandInInit();
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            StandInInit();
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void StandInInit()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public void SetSelection(int index)
        {
            SelectionStart = index;
            SelectionEnd = index;
        }

        public void SetSelection(int start, int stop)
        {
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void SelectAll()
        {
            SetSelection(0, Length());
        }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
            Focusable = false;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = true;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class CompoundButton : Button
    {
        private bool @checked;
        private bool broadcasting;
        private IOnCheckedChangeListener checkedChangeListener;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Setting a new value raises CheckedChange (and the listener).</summary>
        public virtual bool Checked
        {
            get
            {
                return @checked;
            }
            set
            {
                if (@checked == value)
                {
                    return;
                }
                @checked = value;
                if (broadcasting)
                {
                    return;
                }
                broadcasting = true;
                try
                {
                    checkedChangeListener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    StandInCheckedChanged(value);
                }
                finally
                {
                    broadcasting = false;
                }
            }
        }

        internal virtual void StandInCheckedChanged(bool isChecked)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            checkedChangeListener = listener;
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>As on Android, a click toggles the button before the click handlers run.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public partial interface IOnCheckedChangeListener : IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>A radio button cannot be unchecked by a click.</summary>
        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }

        internal override void StandInCheckedChanged(bool isChecked)
        {
            (Parent as RadioGroup)?.StandInChildChecked(this, isChecked);
        }
    }

    public partial class AutoCompleteTextView : EditText
    {
        private IListAdapter adapter;

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Threshold { get; set; } = 2;

        public IListAdapter Adapter => adapter;

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void SetAdapter<T>(T adapter) where T : IListAdapter
        {
            this.adapter = adapter;
        }

        protected override void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            base.OnTextChanged(text, start, lengthBefore, lengthAfter);
            if (adapter is IFilterable && HasFocus && text.ToString().Length >= Threshold)
            {
                PerformFiltering(text, 0);
            }
        }

        protected virtual void PerformFiltering(Java.Lang.ICharSequence text, int keyCode)
        {
            StandInFilter(text);
        }

        protected void PerformFiltering(string text, int keyCode)
        {
            // Filters directly: calling the virtual overload here would loop through an override
            // that calls back into this one.
            StandInFilter(new SpannableString(text ?? string.Empty));
        }

        private void StandInFilter(Java.Lang.ICharSequence text)
        {
            (adapter as IFilterable)?.Filter?.InvokeFilter(text);
        }

        protected virtual void ReplaceText(Java.Lang.ICharSequence text)
        {
            TextFormatted = text;
        }

        public void ShowDropDown()
        {
        }

        public void DismissDropDown()
        {
        }

        /// <summary>Picks row <paramref name="position"/> of the suggestions, as a tap on it would.</summary>
        public void StandInChoose(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.Count)
            {
                return;
            }
            var item = adapter.GetItem(position);
            ReplaceText(new SpannableString(item?.ToString() ?? string.Empty));
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, adapter.GetItemId(position)));
        }
    }
}
