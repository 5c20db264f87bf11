// Stand-in for the Android host (Android.Views input events, gesture detectors, gravity, ViewPropertyAnimator): written from this app's calls.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        FillHorizontal = 7,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        FillVertical = 112,
        Fill = 119,
        Start = 8388611,
        End = 8388613
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255
    }

    public abstract partial class InputEvent : Java.Lang.Object
    {
        protected InputEvent()
        {
        }

        protected InputEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class KeyEvent : InputEvent
    {
        public KeyEvent()
        {
        }

        protected KeyEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed partial class MotionEvent : InputEvent
    {
        private float x;
        private float y;

        private MotionEvent()
        {
        }

        /// <summary>A one-pointer touch event at x, y.</summary>
        public static MotionEvent StandInCreate(MotionEventActions action, float x, float y)
        {
            long now = Environment.TickCount64;
            return new MotionEvent { Action = action, x = x, y = y, EventTime = now, DownTime = now };
        }

        public MotionEventActions Action { get; private set; }

        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

        public int PointerCount => 1;

        public long EventTime { get; private set; }

        public long DownTime { get; private set; }

        public float RawX => x;

        public float RawY => y;

        public float GetX()
        {
            return x;
        }

        public float GetY()
        {
            return y;
        }

        public float GetX(int pointerIndex)
        {
            return x;
        }

        public float GetY(int pointerIndex)
        {
            return y;
        }

        public void Recycle()
        {
        }
    }

    public partial class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener listener;
        private long lastUp = long.MinValue;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
        }

        protected GestureDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    return listener.OnDown(e);
                case MotionEventActions.Up:
                    bool handled = listener.OnSingleTapUp(e);
                    if (listener is IOnDoubleTapListener doubleTap)
                    {
                        // Here a double tap is two up events under 300 ms apart and fires on the
                        // second up; Android judges it on the second down. A lone tap is confirmed
                        // at once, where Android waits out the double-tap timeout.
                        if (e.EventTime - lastUp < 300)
                        {
                            lastUp = long.MinValue;
                            return doubleTap.OnDoubleTap(e) || handled;
                        }
                        lastUp = e.EventTime;
                        handled |= doubleTap.OnSingleTapConfirmed(e);
                    }
                    return handled;
            }
            // Move and all other actions are not passed on, so OnScroll, OnFling, OnLongPress and
            // OnShowPress never fire here.
            return false;
        }

        public partial interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);

            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

            void OnLongPress(MotionEvent e);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

            void OnShowPress(MotionEvent e);

            bool OnSingleTapUp(MotionEvent e);
        }

        public partial interface IOnDoubleTapListener : IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);

            bool OnDoubleTapEvent(MotionEvent e);

            bool OnSingleTapConfirmed(MotionEvent e);
        }

        public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public SimpleOnGestureListener()
            {
            }

            protected SimpleOnGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual bool OnDown(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                return false;
            }

            public virtual void OnLongPress(MotionEvent e)
            {
            }

            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
            {
                return false;
            }

            public virtual void OnShowPress(MotionEvent e)
            {
            }

            public virtual bool OnSingleTapUp(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnDoubleTap(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnDoubleTapEvent(MotionEvent e)
            {
                return false;
            }

            public virtual bool OnSingleTapConfirmed(MotionEvent e)
            {
                return false;
            }
        }
    }

    public partial class ScaleGestureDetector : Java.Lang.Object
    {
        private readonly IOnScaleGestureListener listener;

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener)
        {
            this.listener = listener;
        }

        protected ScaleGestureDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public float FocusX { get; private set; }

        public float FocusY { get; private set; }

        /// <summary>One pointer only on the console: the scale never changes.</summary>
        public float ScaleFactor => 1f;

        public bool IsInProgress => false;

        /// <summary>
        /// The listener is never called here; only the focus follows the single pointer.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            FocusX = e.GetX();
            FocusY = e.GetY();
            return true;
        }

        public partial interface IOnScaleGestureListener : IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);

            bool OnScaleBegin(ScaleGestureDetector detector);

            void OnScaleEnd(ScaleGestureDetector detector);
        }

        public partial class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public SimpleOnScaleGestureListener()
            {
            }

            protected SimpleOnScaleGestureListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual bool OnScale(ScaleGestureDetector detector)
            {
                return false;
            }

            public virtual bool OnScaleBegin(ScaleGestureDetector detector)
            {
                return true;
            }

            public virtual void OnScaleEnd(ScaleGestureDetector detector)
            {
            }
        }
    }

    /// <summary>Applies the end values at once (no frames on a console) and runs the start/end actions.</summary>
    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;
        private float? alpha;
        private float? translationX;
        private float? translationY;
        private float? scaleX;
        private float? scaleY;
        private Java.Lang.IRunnable startAction;
        private Java.Lang.IRunnable endAction;
        private bool started;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
            // As on Android, the animation starts by itself on the next frame if Start() is not called.
            Android.StandIn.Phone.Post(Start);
        }

        public long Duration { get; private set; } = 300;

        public ViewPropertyAnimator Alpha(float value)
        {
            alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationX(float value)
        {
            translationX = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            translationY = value;
            return this;
        }

        public ViewPropertyAnimator ScaleX(float value)
        {
            scaleX = value;
            return this;
        }

        public ViewPropertyAnimator ScaleY(float value)
        {
            scaleY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public ViewPropertyAnimator SetStartDelay(long startDelay)
        {
            // The delay is ignored here: values apply at once, where Android waits this long
            // first.
            return this;
        }

        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable runnable)
        {
            startAction = runnable;
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable)
        {
            endAction = runnable;
            return this;
        }

        public void Cancel()
        {
            started = true;
        }

        public void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            startAction?.Run();
            if (alpha.HasValue)
            {
                view.Alpha = alpha.Value;
            }
            if (translationX.HasValue)
            {
                view.TranslationX = translationX.Value;
            }
            if (translationY.HasValue)
            {
                view.TranslationY = translationY.Value;
            }
            if (scaleX.HasValue)
            {
                view.ScaleX = scaleX.Value;
            }
            if (scaleY.HasValue)
            {
                view.ScaleY = scaleY.Value;
            }
            endAction?.Run();
        }
    }
}
