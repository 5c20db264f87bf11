// Stand-in for the Android host (Java.Interop.JniType): written from the binding's calls.
namespace Java.Interop
{
    /// <summary>A Java class; PeerReference is a global handle to it that lives as long as this object.</summary>
    public partial class JniType
    {
        public JniType(string name)
        {
            Name = name;
            PeerReference = new JniObjectReference(JniHandles.NewRef(JniClass.ForName(name)));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }
}
