// Stand-in for the Android host (Android.Support.V4.Util.LruCache): written from this app's calls.
using System.Collections.Generic;

namespace Android.Support.V4.Util
{
    /// <summary>
    /// Keys compare by their text; the least recently used entry goes once more than MaxSize entries are kept.
    /// </summary>
    public partial class LruCache : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> map = new Dictionary<string, Java.Lang.Object>();
        readonly LinkedList<string> order = new LinkedList<string>();

        public LruCache(int maxSize)
        {
            MaxSize = maxSize;
        }

        public int MaxSize { get; }

        public Java.Lang.Object Get(Java.Lang.Object key)
        {
            lock (map)
            {
                string k = key?.ToString() ?? string.Empty;
                if (!map.TryGetValue(k, out var value))
                {
                    return null;
                }
                order.Remove(k);
                order.AddLast(k);
                return value;
            }
        }

        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            lock (map)
            {
                string k = key?.ToString() ?? string.Empty;
                map.TryGetValue(k, out var previous);
                map[k] = value;
                order.Remove(k);
                order.AddLast(k);
                while (map.Count > MaxSize && order.First != null)
                {
                    map.Remove(order.First.Value);
                    order.RemoveFirst();
                }
                return previous;
            }
        }
    }
}
