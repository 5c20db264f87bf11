// Stand-in for the Android host (Java.Interop.IJavaPeerable): written from the binding's calls.
namespace Java.Interop
{
    /// <summary>A managed object with a Java side; Java.Lang.Object implements it (Java/Lang/Object.Jni.cs).</summary>
    public partial interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }
}
