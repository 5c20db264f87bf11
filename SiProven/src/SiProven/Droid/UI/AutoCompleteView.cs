/*
 * An AutoCompleteTextView, usable in layouts under its registered Java name, that filters
 * suggestions with an empty string instead of the typed text.
 */
using Android.Content;
using Android.Locations;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace SiProven.Droid.UI
{
    /// <summary>
    /// Registered under this Java name so layouts can reference oblero.droid.ui.AutoCompleteView.
    /// </summary>
    [Register("oblero.droid.ui." + nameof(AutoCompleteView))]
    public class AutoCompleteView : AutoCompleteTextView
    {
        public AutoCompleteView(Context context) : base(context)
        {
        }

        public AutoCompleteView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Every filter request sends an empty constraint to the base class, so the adapter's
        /// filter never sees what the user typed. The keyCode is passed on unchanged.
        /// </summary>
        protected override void PerformFiltering(ICharSequence text, int keyCode)
        {
            base.PerformFiltering(string.Empty, keyCode);
        }

        protected override void  ReplaceText(ICharSequence text)
        {
            base.ReplaceText(text);
        }
    }
}
