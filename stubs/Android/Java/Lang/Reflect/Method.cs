// Stand-in for the Android host (Java.Lang.Reflect.Method): written from this app's calls.
using System;
using System.Reflection;

namespace Java.Lang.Reflect
{
    /// <summary>
    /// A Java method found by name (Class.GetMethod). Invoke runs the stand-in's C# method of that name (first
    /// letter upper-cased) when the stand-in class has one; a hidden platform method the stand-in has no counterpart
    /// for (StrictMode.disableDeathOnFileUriExposure) has nothing to do on this host and returns null.
    /// </summary>
    public partial class Method : Java.Lang.Object
    {
        private readonly Type declaringType;
        private readonly string name;

        public Method(Type declaringType, string name)
        {
            this.declaringType = declaringType;
            this.name = name;
        }

        public Java.Lang.Object Invoke(Java.Lang.Object obj, params Java.Lang.Object[] args)
        {
            string managedName = char.ToUpperInvariant(name[0]) + name.Substring(1);
            MethodInfo method = declaringType.GetMethod(managedName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(obj, args != null && args.Length == method.GetParameters().Length ? args : null) as Java.Lang.Object;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
