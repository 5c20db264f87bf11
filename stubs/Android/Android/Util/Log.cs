// Stand-in for the Android host (Android.Util.Log, AndroidException, AndroidRuntimeException): written from this app's calls.
using Android.StandIn;

namespace Android.Util
{
    public sealed partial class Log : Java.Lang.Object
    {
        public static int Debug(string tag, string msg)
        {
            return Write("D", tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        public static int Verbose(string tag, string msg)
        {
            return Write("V", tag, msg);
        }

        public static int Warn(string tag, string msg)
        {
            return Write("W", tag, msg);
        }

        public static int Wtf(string tag, string msg)
        {
            return Write("A", tag, msg);
        }

        private static int Write(string level, string tag, string msg)
        {
            Phone.WriteLog(level, tag, msg);
            // A null message gives 0 here, where Android throws; Android returns bytes written,
            // tag included.
            return msg?.Length ?? 0;
        }
    }

    public partial class AndroidException : Java.Lang.Exception
    {
        public AndroidException()
        {
        }

        public AndroidException(string message) : base(message)
        {
        }
    }

    public partial class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException()
        {
        }

        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}
