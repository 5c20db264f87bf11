// Stand-in for the Android host (Android.Runtime.JniHandleOwnership): written from this app's calls.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }
}
