// Stand-in for the Android host (Android.App.Service and its enums and attribute): written from this app's calls.
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.App
{
    public abstract partial class Service : ContextWrapper
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Application Application => Phone.Application;

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual IBinder OnBind(Intent intent)
        {
            return null;
        }

        public virtual bool OnUnbind(Intent intent)
        {
            return false;
        }

        public virtual void OnDestroy()
        {
        }

        public void StopSelf()
        {
            ServiceHost.StopSelf(this);
        }

        public void StopSelf(int startId)
        {
            // The startId is ignored, while Android stops the service only when it matches the
            // most recent start request.
            ServiceHost.StopSelf(this);
        }
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        RedeliverIntent = 3,
        Sticky = 1,
        StickyCompatibility = 0
    }

    [Flags]
    public enum StartCommandFlags
    {
        None = 0,
        Redelivery = 1,
        Retry = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class ServiceAttribute : Attribute
    {
        public string Name { get; set; }

        public string Permission { get; set; }

        public bool Exported { get; set; }

        public bool Enabled { get; set; } = true;
    }
}
