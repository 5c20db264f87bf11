/*
 * Gives each item of a horizontal RecyclerView a right-hand gap read from a dimension resource.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class HorizontalGalleryItemDecoration : RecyclerView.ItemDecoration
    {
        private int space;

        public HorizontalGalleryItemDecoration(int dimenResId)
        {
            // GetDimension returns pixels for the resource, and the int cast drops any fraction.
            this.space = (int)SiProVen.Current.Resources.GetDimension(dimenResId);
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Right = space;
        }
    }
}
