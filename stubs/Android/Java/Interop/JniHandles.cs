// Stand-in for the Android host (the JVM's reference table behind Java.Interop / JNIEnv): written from the binding's calls.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Java.Interop
{
    /// <summary>
    /// The stand-in's object table. A handle (IntPtr) names a "Java object", which is one of: an instance of a C#
    /// replacement class of a Java class (see JniDispatch, e.g. the AppIntro library in stubs/Android/AppIntro),
    /// a JavaObject (a Java class with no replacement: fields only), a JniClass (a class handle), a System.String
    /// (java.lang.String), a List&lt;object&gt; (java.util.List), an array, or a stand-in managed object
    /// (Java.Lang.Object created with `new`), which is its own Java side. Every NewRef is a new handle (local and
    /// global references alike) until Delete; the managed peer of a Java object is kept beside it.
    /// </summary>
    public static class JniHandles
    {
        private static readonly object gate = new object();
        private static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        private static readonly ConditionalWeakTable<object, Java.Lang.Object> peers = new ConditionalWeakTable<object, Java.Lang.Object>();
        private static long last;

        /// <summary>A new handle to the Java object (IntPtr.Zero for null).</summary>
        public static IntPtr NewRef(object javaObject)
        {
            if (javaObject == null)
            {
                return IntPtr.Zero;
            }
            lock (gate)
            {
                IntPtr handle = new IntPtr(++last * 8);
                refs[handle] = javaObject;
                return handle;
            }
        }

        /// <summary>The Java object a handle names (null for IntPtr.Zero).</summary>
        public static object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            lock (gate)
            {
                if (refs.TryGetValue(handle, out object target))
                {
                    return target;
                }
            }
            throw new ArgumentException("JNI DETECTED ERROR: use of deleted or invalid reference 0x" + handle.ToString("x"));
        }

        public static void Delete(IntPtr handle)
        {
            lock (gate)
            {
                refs.Remove(handle);
            }
        }

        /// <summary>The managed peer of a Java object: the one bound by SetHandle, or the object itself when it is a
        /// stand-in managed object; null when it has none yet.</summary>
        public static Java.Lang.Object PeerOf(object javaObject)
        {
            if (javaObject == null)
            {
                return null;
            }
            lock (gate)
            {
                if (peers.TryGetValue(javaObject, out Java.Lang.Object peer))
                {
                    return peer;
                }
            }
            return javaObject as Java.Lang.Object;
        }

        public static void SetPeer(object javaObject, Java.Lang.Object peer)
        {
            if (javaObject == null || ReferenceEquals(javaObject, peer))
            {
                return;
            }
            lock (gate)
            {
                peers.AddOrUpdate(javaObject, peer);
            }
        }

        /// <summary>The Java object standing for a managed value passed to Java: a peer's Java side, or the value.</summary>
        public static object JavaSideOf(object value)
        {
            if (value is Java.Lang.Object peer)
            {
                return Get(peer.Handle);
            }
            return value;
        }
    }

    /// <summary>A Java class as the stand-in knows it: its JNI name and the C# replacement registered for it.</summary>
    public sealed class JniClass
    {
        private static readonly Dictionary<string, JniClass> classes = new Dictionary<string, JniClass>();

        private JniClass(string name)
        {
            Name = name;
            Replacement = JniDispatch.ReplacementOf(name);
        }

        public string Name { get; }

        /// <summary>The replacement class (null when the Java class has none).</summary>
        public Type Replacement { get; }

        public static JniClass ForName(string name)
        {
            lock (classes)
            {
                if (!classes.TryGetValue(name, out JniClass jniClass))
                {
                    jniClass = new JniClass(name);
                    classes[name] = jniClass;
                }
                return jniClass;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>An instance of a Java class that has no replacement: it keeps its fields and nothing else.</summary>
    public sealed class JavaObject
    {
        public JavaObject(JniClass jniClass)
        {
            Class = jniClass;
        }

        public JniClass Class { get; }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();
    }
}
