/*
 * A Toast that shows a message in the custom layout_toast view, centered on screen.
 */
using Android.Content;
using Android.OS;
using Android.Views.Animations;
using Android.Widget;
using Android.Graphics;
using Android.Views;

namespace SiProven.Droid.UI
{
    public class GKToast : Toast
    {
        /// <summary>
        /// Read only inside Init. The message constructors call Init while this is still Long, so a
        /// later change has no effect unless Init runs again.
        /// </summary>
        public ToastLength Mode { get; set; } = ToastLength.Long;

        public GKToast(Context context) : base(context)
        {
        }

        public GKToast(Context context, int resMessage) : base(context)
        {
            Init(context, context.GetString(resMessage));
        }

        public GKToast(Context context, string message) : base(context)
        {
            Init(context, message);
        }

        public void Init(Context context, string message)
        {
            var layout = LayoutInflater.From(context).Inflate(Resource.Layout.layout_toast, null);
            (layout as TextView).Text = message;
            SetGravity(GravityFlags.Center, 0, 0);
            Duration = Mode;
            View = layout;
        }
    }
}
