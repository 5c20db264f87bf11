// Stand-in for Glide (Bumptech.Glide.Request.Target.ViewTarget): written from this app's calls.
namespace Bumptech.Glide.Request.Target
{
    public partial class ViewTarget : Java.Lang.Object
    {
        internal ViewTarget(Android.Views.View view)
        {
            View = view;
        }

        public Android.Views.View View { get; }
    }
}
