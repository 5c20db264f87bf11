/*
 * Adds spacing around items in a RecyclerView laid out by a GridLayoutManager.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class GridSpacesItemDecoration : RecyclerView.ItemDecoration
    {
        private int space;

        public GridSpacesItemDecoration(int space)
        {
            this.space = space;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildLayoutPosition(view);
            var layoutManager = parent.GetLayoutManager() as GridLayoutManager;

            // With space 8 and two spans, position 0 gets left, top and bottom 8, and position 1
            // also gets right 8. Position 2 gets only left and bottom.
            if (position < layoutManager.SpanCount)
            {
                outRect.Top = space;
            }

            if (position % 2 != 0)
            {
                outRect.Right = space;
            }

            outRect.Left = space;
            outRect.Bottom = space;
        }
    }
}
