// Stand-in for the Android host (Android.Views.Animations): written from this app's calls. Nothing moves on a console.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
    public partial class Animation : Java.Lang.Object
    {
        public Animation()
        {
        }

        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The animation resource it was loaded from, or 0.</summary>
        public int StandInResource { get; internal set; }

        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        public int RepeatCount { get; set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        /// <summary>
        /// Repeat callbacks never fire in this stub, and RepeatCount and Duration are ignored.
        /// </summary>
        public void SetAnimationListener(IAnimationListener listener)
        {
            StandInListener = listener;
        }

        private IAnimationListener StandInListener { get; set; }

        /// <summary>Runs the start and end callbacks at once.</summary>
        internal void StandInRun()
        {
            StandInListener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            StandInListener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public partial interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);

            void OnAnimationRepeat(Animation animation);

            void OnAnimationStart(Animation animation);
        }

        public partial class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }

        public partial class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }

        public partial class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }
    }

    public partial class LayoutAnimationController : Java.Lang.Object
    {
        public LayoutAnimationController(Animation animation)
        {
            Animation = animation;
        }

        protected LayoutAnimationController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Animation Animation { get; set; }
    }

    public partial class AnimationUtils : Java.Lang.Object
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            // Any id gives an animation here; Android throws Resources.NotFoundException for an
            // unknown one.
            return new Animation { StandInResource = id };
        }

        public static LayoutAnimationController LoadLayoutAnimation(Context context, int id)
        {
            return new LayoutAnimationController(new Animation { StandInResource = id });
        }
    }
}
