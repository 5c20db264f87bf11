// Stand-in for the Android host (Java.Util.Date, Java.Util.Concurrent.TimeUnit): written from this app's calls.
namespace Java.Util
{
    public partial class Date : Java.Lang.Object
    {
        public Date()
        {
            Time = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public Date(long date)
        {
            Time = date;
        }

        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
    }
}

namespace Java.Util.Concurrent
{
    public sealed partial class TimeUnit : Java.Lang.Enum
    {
        public static readonly TimeUnit Milliseconds = new TimeUnit("MILLISECONDS", 1);
        public static readonly TimeUnit Seconds = new TimeUnit("SECONDS", 1000);
        public static readonly TimeUnit Minutes = new TimeUnit("MINUTES", 60000);
        public static readonly TimeUnit Hours = new TimeUnit("HOURS", 3600000);

        private TimeUnit(string name, long millis) : base(name)
        {
            Millis = millis;
        }

        /// <summary>Milliseconds in one unit.</summary>
        public long Millis { get; }

        public long ToMillis(long duration)
        {
            // Overflow wraps here; Java clamps to Long.MAX_VALUE or Long.MIN_VALUE.
            return duration * Millis;
        }
    }
}
