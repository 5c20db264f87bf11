/*
 * Puts a vertical gap under each RecyclerView item, and optionally above the first.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class VerticalSpaceItemDecoration : RecyclerView.ItemDecoration
    {
        private int spaceDimension;

        public bool WithTopSpace { get; set; }

        /// <summary>
        /// Set with a dimension resource id, but reading it returns the converted pixel size, not
        /// the id. The gap is 0 until it is set.
        /// </summary>
        public int DimenResource
        {
            get
            {
                return spaceDimension;
            }
            set
            {
                spaceDimension = (int)SiProVen.Current.Resources.GetDimension(value);
            }
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildLayoutPosition(view);

            outRect.Bottom = spaceDimension;

            // With 16 px and WithTopSpace set, item 0 gets 16 above and below, and later items get
            // 16 below only.
            if (position == 0 && WithTopSpace)
            {
                outRect.Top = spaceDimension;
            }
        }
    }
}
