// Stand-in for the Android host (Android.Runtime.XAPeerMembers): written from the binding's calls.
using System;

namespace Android.Runtime
{
    public partial class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
