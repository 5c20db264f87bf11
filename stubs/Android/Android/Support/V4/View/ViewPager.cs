// Stand-in for the Android host (Android.Support.V4.View: ViewPager, MenuItemCompat): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public partial class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private int currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int CurrentItem
        {
            get
            {
                return currentItem;
            }
            set
            {
                if (currentItem == value)
                {
                    return;
                }
                currentItem = value;
                // Only OnPageSelected fires here; Android also reports scrolling and scroll-state
                // changes.
                foreach (var listener in listeners.ToArray())
                {
                    listener.OnPageSelected(value);
                }
            }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public void AddOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// The transformer is ignored; Android applies it while pages scroll.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
        }

        public partial interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        public partial interface IPageTransformer : IJavaObject
        {
        }
    }

    public partial class MenuItemCompat : Java.Lang.Object
    {
        public static IMenuItem SetActionView(IMenuItem item, Android.Views.View view)
        {
            return item.SetActionView(view);
        }

        public static IMenuItem SetActionView(IMenuItem item, int resId)
        {
            return item.SetActionView(resId);
        }

        public static Android.Views.View GetActionView(IMenuItem item)
        {
            return item.ActionView;
        }

        public static void SetShowAsAction(IMenuItem item, int actionEnum)
        {
            item.SetShowAsAction((ShowAsAction)actionEnum);
        }
    }
}
