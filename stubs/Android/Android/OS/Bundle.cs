// Stand-in for the Android host (Android.OS.Bundle, BaseBundle): written from this app's calls.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public partial class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public BaseBundle()
        {
        }

        protected BaseBundle(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool ContainsKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public ICollection<string> KeySet()
        {
            // This is a copy; Android's key set is live, so removing from it changes the bundle.
            return new List<string>(Values.Keys);
        }

        public void Remove(string key)
        {
            Values.Remove(key);
        }

        public int Size()
        {
            return Values.Count;
        }

        public Java.Lang.Object Get(string key)
        {
            if (!Values.TryGetValue(key, out object value) || value == null)
            {
                return null;
            }
            switch (value)
            {
                case Java.Lang.Object o:
                    return o;
                case string s:
                    return new Java.Lang.String(s);
                case int i:
                    return new Java.Lang.Integer(i);
                case long l:
                    return new Java.Lang.Long(l);
                case bool b:
                    return new Java.Lang.Boolean(b);
                case double d:
                    return new Java.Lang.Double(d);
                default:
                    return new Java.Lang.String(value.ToString());
            }
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is bool b ? b : defaultValue;
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public long GetLong(string key, long defaultValue)
        {
            if (Values.TryGetValue(key, out object value))
            {
                if (value is long l)
                {
                    return l;
                }
                // An int is widened here; Android returns the default when the key holds an int.
                if (value is int i)
                {
                    return i;
                }
            }
            return defaultValue;
        }

        public string GetString(string key)
        {
            return GetString(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public void PutBoolean(string key, bool value)
        {
            Values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            Values[key] = value;
        }

        public void PutLong(string key, long value)
        {
            Values[key] = value;
        }

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        internal object GetRaw(string key)
        {
            return Values.TryGetValue(key, out object value) ? value : null;
        }

        internal void PutRaw(string key, object value)
        {
            Values[key] = value;
        }
    }

    public partial class Bundle : BaseBundle
    {
        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
            {
                foreach (KeyValuePair<string, object> pair in other.Values)
                {
                    Values[pair.Key] = pair.Value;
                }
            }
        }

        protected Bundle(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void PutAll(Bundle other)
        {
            foreach (KeyValuePair<string, object> pair in other.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        public void PutParcelable(string key, IParcelable value)
        {
            Values[key] = value;
        }

        public Java.Lang.Object GetParcelable(string key)
        {
            return GetRaw(key) as Java.Lang.Object;
        }
    }

    public partial interface IParcelable : Android.Runtime.IJavaObject
    {
    }
}
