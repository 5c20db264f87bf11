// Stand-in for the Android host (Java.Lang.ICharSequence): written from this app's calls.
namespace Java.Lang
{
    public partial interface ICharSequence : Android.Runtime.IJavaObject
    {
        string ToString();
    }
}
