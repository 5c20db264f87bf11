// Stand-in for the Android host (Android.Views.InputMethods): written from this app's calls. There is no soft keyboard on a console.
using System;
using Android.Runtime;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    public partial class InputMethodManager : Java.Lang.Object
    {
        public InputMethodManager()
        {
        }

        protected InputMethodManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Whether the app last asked for the keyboard to show (true) or hide (false).</summary>
        public static bool StandInKeyboardShown { get; private set; }

        public bool IsActive => true;

        public bool IsAcceptingText => View.StandInFocused is Android.Widget.EditText;

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            bool wasShown = StandInKeyboardShown;
            StandInKeyboardShown = false;
            return wasShown;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            StandInKeyboardShown = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            StandInKeyboardShown = !StandInKeyboardShown;
        }
    }
}
