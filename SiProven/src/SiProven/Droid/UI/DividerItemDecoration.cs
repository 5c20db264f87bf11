/*
 * Draws a horizontal divider drawable beneath every visible RecyclerView row. The drawable comes
 * either from the theme's list divider or from a given drawable resource.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        private Drawable mDivider;

        /// <summary>
        /// A single-attribute array, so index 0 of the constructor's TypedArray is the theme's
        /// listDivider.
        /// </summary>
        static int[] ATTRS = new int[] { Android.Resource.Attribute.ListDivider };

        public DividerItemDecoration(Context context)
        {
            TypedArray a = context.ObtainStyledAttributes(ATTRS);
            mDivider = a.GetDrawable(0);
            a.Recycle();
        }

        public DividerItemDecoration(Context context, int resId)
        {
            mDivider = ContextCompat.GetDrawable(context, resId);
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            // Dividers span the parent's width inside its padding: with padding 16 on each side
            // and a width of 400, they run from 16 to 384. Every child, including the last, gets
            // one starting just below its bottom margin, as tall as the drawable's intrinsic
            // height.
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                RecyclerView.LayoutParams param = (RecyclerView.LayoutParams)child.LayoutParameters;

                int top = child.Bottom + param.BottomMargin;
                int bottom = top + mDivider.IntrinsicHeight;

                mDivider.SetBounds(left, top, right, bottom);
                mDivider.Draw(c);
            }
        }
    }
}
