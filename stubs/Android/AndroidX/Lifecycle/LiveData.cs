// Stand-in for the Android host (AndroidX.Lifecycle.LiveData): written from this app's calls.
namespace AndroidX.Lifecycle
{
    public partial class LiveData : Java.Lang.Object
    {
        public Java.Lang.Object Value { get; set; }
    }
}
