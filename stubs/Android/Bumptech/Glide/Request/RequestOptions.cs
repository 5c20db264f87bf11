// Stand-in for Glide (Bumptech.Glide.Request.RequestOptions): written from this app's calls.
namespace Bumptech.Glide.Request
{
    public partial class RequestOptions : Java.Lang.Object
    {
        RequestOptions(string transform)
        {
            Transform = transform;
        }

        public string Transform { get; }

        public static RequestOptions CircleCropTransform()
        {
            return new RequestOptions("circleCrop");
        }

        public static RequestOptions FitCenterTransform()
        {
            return new RequestOptions("fitCenter");
        }
    }
}
