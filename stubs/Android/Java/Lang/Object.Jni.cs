// Stand-in for the Android host (Java.Lang.Object's JNI members: handle, peer, GetObject): written from the binding's calls.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>
    /// A stand-in object made with `new` is its own Java side: its handle is made the first time it is asked for.
    /// A bound object (made through the (IntPtr, JniHandleOwnership) constructor, as the binding's classes are) gets
    /// its handle from SetHandle: a global reference to its Java side (a replacement object, see JniDispatch), which
    /// is bound to it as its peer.
    /// </summary>
    public partial class Object : IJavaPeerable
    {
        private static JniPeerMembers standInObjectMembers;
        private IntPtr handle;
        private bool isOwnJavaSide;

        partial void StandInCreated()
        {
            isOwnJavaSide = true;
        }

        partial void StandInAttach(IntPtr javaReference, JniHandleOwnership transfer)
        {
            if (javaReference != IntPtr.Zero)
            {
                SetHandle(javaReference, transfer);
            }
        }

        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero && isOwnJavaSide)
                {
                    handle = JniHandles.NewRef(this);
                }
                return handle;
            }
        }

        public JniObjectReference PeerReference
        {
            get { return new JniObjectReference(Handle); }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return standInObjectMembers ?? (standInObjectMembers = new XAPeerMembers("java/lang/Object", typeof(Object))); }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return JniPeerMembers.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return JniPeerMembers.ManagedPeerType; }
        }

        /// <summary>Binds this peer to the Java object the reference names, keeping a global reference of its own.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            object javaObject = JniHandles.Get(value);
            handle = JniHandles.NewRef(javaObject);
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JniHandles.Delete(value);
            }
            JniHandles.SetPeer(javaObject, this);
        }

        /// <summary>The managed peer of a Java object: the one it has, else a new one of T (or T's invoker) made with
        /// its (IntPtr, JniHandleOwnership) constructor.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            return (T)(object)JniDispatch.ToManaged(JniHandles.Get(handle), handle, transfer, typeof(T));
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }
    }
}
