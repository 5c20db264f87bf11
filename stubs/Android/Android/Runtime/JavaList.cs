// Stand-in for the Android host (Android.Runtime.JavaList, JavaList<T>): written from the binding's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>A java.util.List is a List&lt;object&gt; of Java objects on the stand-in's Java side.</summary>
    public partial class JavaList : Java.Lang.Object
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return (IList)JavaList<Java.Lang.Object>.FromJniHandle(handle, transfer);
        }

        public static IntPtr ToLocalJniHandle(IList items)
        {
            if (items == null)
            {
                return IntPtr.Zero;
            }
            List<object> list = new List<object>();
            foreach (object item in items)
            {
                list.Add(JniHandles.JavaSideOf(item));
            }
            return JniHandles.NewRef(list);
        }
    }

    public partial class JavaList<T> : JavaList
    {
        /// <summary>
        /// Returns a copied List&lt;T&gt;, unlike the real JavaList, which wraps the Java list so
        /// changes reach it.
        /// </summary>
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            List<T> result = new List<T>();
            foreach (object item in (IEnumerable)JniHandles.Get(handle))
            {
                object value = item == null || item is string && typeof(T) == typeof(string) ? item
                    : JniDispatch.ToManaged(item, JniHandles.NewRef(item), JniHandleOwnership.TransferLocalRef, typeof(T));
                result.Add((T)value);
            }
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JniHandles.Delete(handle);
            }
            return result;
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            return JavaList.ToLocalJniHandle((IList)items);
        }
    }
}
