// Stand-in for the Android host (Android.OS.Handler, Looper): written from this app's calls.
using System;
using Android.StandIn;

namespace Android.OS
{
    public partial class Looper : Java.Lang.Object
    {
        private static readonly Looper main = new Looper();

        private Looper()
        {
        }

        /// <summary>The UI thread's looper (the only one the stand-in has).</summary>
        public static Looper MainLooper => main;

        public static Looper MyLooper()
        {
            return Phone.IsUiThread ? main : null;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        /// <summary>
        /// There is no looper check; Android throws when the calling thread has no looper.
        /// </summary>
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            Phone.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable r)
        {
            Phone.Post(r.Run);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Phone.PostDelayed(action, delayMillis);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            Phone.PostDelayed(r.Run, delayMillis);
            return true;
        }
    }
}
