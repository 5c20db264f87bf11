// Stand-in for the Android host (Android.Util.IAttributeSet): written from this app's calls.
namespace Android.Util
{
    public partial interface IAttributeSet : Android.Runtime.IJavaObject
    {
    }
}
