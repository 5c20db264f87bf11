// Stand-in for the Android host (Android.Runtime.Extensions.JavaCast): written from this app's calls.
using System;

namespace Android.Runtime
{
    public static partial class Extensions
    {
        /// <summary>Every stand-in object is its own Java side: the cast is a plain C# cast.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null)
            {
                return null;
            }
            return instance as TResult ?? throw new InvalidCastException(instance.GetType().FullName + " is not " + typeof(TResult).FullName);
        }
    }
}
