// Stand-in for the Android host (Android.Animation.LayoutTransition): written from this app's calls. Nothing moves on a console.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Animation
{
    public enum LayoutTransitionType
    {
        ChangeAppearing = 0,
        ChangeDisappearing = 1,
        Appearing = 2,
        Disappearing = 3,
        Changing = 4
    }

    public partial class LayoutTransition : Java.Lang.Object
    {
        public LayoutTransition()
        {
        }

        protected LayoutTransition(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The transition types enabled beyond the defaults.</summary>
        public HashSet<LayoutTransitionType> StandInEnabled { get; } = new HashSet<LayoutTransitionType>();

        public void EnableTransitionType(LayoutTransitionType transitionType)
        {
            StandInEnabled.Add(transitionType);
        }

        public void DisableTransitionType(LayoutTransitionType transitionType)
        {
            StandInEnabled.Remove(transitionType);
        }
    }
}
