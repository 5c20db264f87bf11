// Stand-in for the Android host (Java.Lang.IRunnable, Runnable, JavaSystem, Class): written from this app's calls.
using System;

namespace Java.Lang
{
    public partial interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public partial class Runnable : Object, IRunnable
    {
        private readonly Action handler;

        public Runnable(Action handler)
        {
            this.handler = handler;
        }

        public void Run()
        {
            handler?.Invoke();
        }
    }

    public partial class JavaSystem : Object
    {
        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }

    public sealed partial class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        /// <summary>The C# type this class stands for.</summary>
        public Type Type { get; }

        public string Name => Type.FullName;

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        /// <summary>
        /// Parameter types are ignored and a missing method never throws here, unlike Java.
        /// </summary>
        public Java.Lang.Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            return new Java.Lang.Reflect.Method(Type, name);
        }

        public override string ToString()
        {
            return "class " + Type.FullName;
        }
    }
}
