/*
 * Lets a .NET value pass through Android APIs that accept only Java.Lang.Object by wrapping it in
 * a JavaHolder and unwrapping it later with ToNetObject.
 */
using Java.Lang;

namespace SiProven.Droid.FrameWork
{
    public class JavaHolder : Java.Lang.Object
    {
        public readonly object Instance;

        public JavaHolder(object instance) =>
            Instance = instance;
    }

    public static class ObjectExtensions
    {
        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
            {
                return default(TObject);
            }

            if (!(value is JavaHolder holder))
                throw new System.InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");

            try
            {
                return (TObject)holder.Instance;
            }
            finally
            {
                // The wrapper is disposed after unwrapping, so each holder can be converted back
                // only once.
                value.Dispose();
            }

        }
        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // A null reference gives null, but a value type is always wrapped, so 0 or false still
            // yields a holder.
            if (System.Object.Equals(value, default(TObject)) && !typeof(TObject).IsValueType) 
                return null;

            return new JavaHolder(value);
        }

    }
}
