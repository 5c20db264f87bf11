// Stand-in for the Android host (Android.Support.V4.Widget: DrawerLayout, SwipeRefreshLayout, NestedScrollView, GravityCompat): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>In Android.Support.V4.View in the real library; here so MainActivity finds it with its usings.</summary>
    public partial class GravityCompat : Java.Lang.Object
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    /// <summary>Knows only whether its drawer is open.</summary>
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Whether the drawer is open.</summary>
        public bool StandInOpen { get; private set; }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;

        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public void OpenDrawer(int gravity)
        {
            if (!StandInOpen)
            {
                StandInOpen = true;
                // The event carries no drawer view here; Android passes the drawer that opened.
                DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(null));
            }
        }

        public void OpenDrawer(View drawerView)
        {
            OpenDrawer(GravityCompat.Start);
        }

        public void CloseDrawer(int gravity)
        {
            CloseDrawers();
        }

        public void CloseDrawer(View drawerView)
        {
            CloseDrawers();
        }

        public void CloseDrawers()
        {
            if (StandInOpen)
            {
                StandInOpen = false;
                DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(null));
            }
        }

        /// <summary>
        /// Gravity is ignored because the stub has a single drawer, while Android checks the drawer
        /// at that edge.
        /// </summary>
        public bool IsDrawerOpen(int drawerGravity)
        {
            return StandInOpen;
        }

        public bool IsDrawerOpen(View drawer)
        {
            return StandInOpen;
        }

        public partial class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; private set; }
        }

        public partial class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; private set; }
        }
    }

    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;

        public void SetColorSchemeResources(params int[] colorResIds)
        {
        }

        public void SetColorSchemeColors(params int[] colors)
        {
        }

        /// <summary>The user pulls to refresh: nothing when disabled or already refreshing; else Refreshing and Refresh.</summary>
        public bool StandInRefresh()
        {
            if (!Enabled || Refreshing)
            {
                return false;
            }
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
            return true;
        }
    }

    public partial class NestedScrollView : Android.Widget.FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Always true here; Android returns whether the view scrolled.
        /// </summary>
        public bool FullScroll(int direction)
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
}
