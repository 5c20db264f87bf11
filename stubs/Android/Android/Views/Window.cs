// Stand-in for the Android host (Android.Views.Window and its layout parameters): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2,
        NotFocusable = 8,
        NotTouchable = 16,
        KeepScreenOn = 128,
        Fullscreen = 1024,
        Secure = 8192,
        DrawsSystemBarBackgrounds = -2147483648
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        protected WindowManagerLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public float DimAmount { get; set; }

        public WindowManagerFlags Flags { get; set; }

        public GravityFlags Gravity { get; set; }

        public SoftInput SoftInputMode { get; set; }
    }

    public partial class Window : Java.Lang.Object
    {
        private View decorView;

        public Window(Context context)
        {
            Context = context;
        }

        protected Window(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; private set; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public Android.Graphics.Drawables.Drawable StandInBackground { get; private set; }

        public View DecorView
        {
            get
            {
                decorView ??= new Android.Widget.FrameLayout(Context);
                return decorView;
            }
        }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            StandInBackground = drawable;
        }

        /// <summary>
        /// Ignores resId and leaves StandInBackground as it was. Android sets the window background
        /// from the resource.
        /// </summary>
        public void SetBackgroundDrawableResource(int resId)
        {
        }

        public void SetSoftInputMode(SoftInput mode)
        {
            Attributes.SoftInputMode = mode;
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            Attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Attributes.Flags &= ~flags;
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        }

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        public void SetGravity(GravityFlags gravity)
        {
            Attributes.Gravity = gravity;
        }

        /// <summary>
        /// Does nothing here. Android colours the status bar.
        /// </summary>
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }
    }
}
