/*
 * A gesture listener that passes double taps to a ScaleImageView.
 */
using Android.Content;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class ScaleImageViewGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        private readonly ScaleImageView m_ScaleImageView;

        public ScaleImageViewGestureDetector(ScaleImageView imageView)
        {
            m_ScaleImageView = imageView;
        }

        public override bool OnDown(MotionEvent e)
        {
            // Claiming every down event lets the gesture detector go on to recognize the double
            // tap.
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            // The tap coordinates are truncated to whole pixels for MaxZoomTo, and Cutting is
            // called right after.
            m_ScaleImageView.MaxZoomTo((int)e.GetX(), (int)e.GetY());
            m_ScaleImageView.Cutting();
            return true;
        }
    }
}
