// Stand-in for the Android host (Java.Lang.Object): written from this app's calls.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object()
        {
            StandInCreated();
        }

        protected Object(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
            StandInAttach(javaReference, transfer);
        }

        partial void StandInCreated();

        partial void StandInAttach(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing in this stub; on Android, disposing drops the object's Java reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static Object FromArray<T>(T[] value)
        {
            return new JavaArray(value);
        }

        public T[] ToArray<T>()
        {
            JavaArray array = this as JavaArray;
            if (array == null)
            {
                return null;
            }
            T[] result = new T[array.Items.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)array.Items.GetValue(i);
            }
            return result;
        }

        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        internal sealed class JavaArray : Object
        {
            public readonly Array Items;

            public JavaArray(Array items)
            {
                Items = items;
            }
        }
    }
}
