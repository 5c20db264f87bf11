// Stand-in for the Android host (Android.Runtime.IJavaObject): written from this app's calls.
using System;

namespace Android.Runtime
{
    public partial interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
