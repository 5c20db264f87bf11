/*
 * Extends the support map fragment so touches on the map can be observed. OnCreateView wraps the
 * map's view in a transparent TouchableWrapper. The wrapper reports each finger-down and finger-up
 * to the fragment's Listener, then passes the event on to the map unchanged.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps;
using Android.Runtime;

namespace SiProven.Droid.UI
{
    public class SiProVenFragment : SupportMapFragment 
    {
        public class TouchableWrapper : FrameLayout
        {
            SiProVenFragment Fragment; 

            public TouchableWrapper(Android.Content.Context context, SiProVenFragment fragment) : base(context)
            {
                Fragment = fragment;
            }

            public override bool DispatchTouchEvent(MotionEvent e)
            {
                // Only the plain Down and Up actions trigger OnTouch, so moves and second-finger
                // events are not reported.
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        if (Fragment.Listener != null)
                            Fragment.Listener.OnTouch();
                        break;
                    case MotionEventActions.Up:
                        if (Fragment.Listener != null)
                            Fragment.Listener.OnTouch();
                        break;

                }

                // Delegating after the callback keeps map gestures working; the wrapper itself
                // never consumes an event.
                return base.DispatchTouchEvent(e);
            }
        }

        /// <summary>
        /// Null means no callback. It can be set directly or through SetListener, and it is read on
        /// every Down and Up.
        /// </summary>
        public OnTouchListener Listener { get; set; }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View layout = base.OnCreateView(inflater, container, savedInstanceState);

            // Wraps the map view, so every touch of a gesture passes through it on its way to the
            // map.
            TouchableWrapper frameLayout = new TouchableWrapper(base.Activity, this);
            frameLayout.SetBackgroundColor(Color.Transparent);
            frameLayout.AddView(layout, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            return frameLayout;
        }

        public void SetListener(OnTouchListener listener)
        {
            (this).Listener = listener;
        }

        /// <summary>
        /// The callback carries no event details, so the receiver cannot tell Down from Up.
        /// </summary>
        public interface OnTouchListener
        {
            void OnTouch();
        }
    }
}
