// Stand-in for the Android host (Android.App.PendingIntent): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.App
{
    public partial class PendingIntent : Java.Lang.Object
    {
        private static readonly List<PendingIntent> live = new List<PendingIntent>();
        private readonly string kind;

        private PendingIntent(string kind, Context context, int requestCode, Intent intent)
        {
            this.kind = kind;
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
        }

        public Context Context { get; }

        public int RequestCode { get; }

        /// <summary>The intent sent when this fires.</summary>
        public Intent Intent { get; private set; }

        public bool IsCanceled { get; private set; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get("broadcast", context, requestCode, intent, flags);
        }

        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get("service", context, requestCode, intent, flags);
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return Get("activity", context, requestCode, intent, flags);
        }

        public void Cancel()
        {
            IsCanceled = true;
            lock (live)
            {
                live.Remove(this);
            }
        }

        /// <summary>Fires the intent as its creator would have: a broadcast, a service start or an activity start.</summary>
        public void Send()
        {
            // Android throws CanceledException when a cancelled intent is sent, but here the call
            // just returns; OneShot is also not honoured, so this can fire again.
            if (IsCanceled)
            {
                return;
            }
            switch (kind)
            {
                case "broadcast":
                    Broadcasts.Send(Context, Intent);
                    break;
                case "service":
                    Context.StartService(Intent);
                    break;
                default:
                    ActivityStack.Start(Context, Intent, -1, null);
                    break;
            }
        }

        /// <summary>Two pending intents are equal when their kind, request code, action and class are (Intent.filterEquals).</summary>
        public override bool Equals(object obj)
        {
            // Android's filterEquals also compares data, type and categories, so intents that
            // differ only in those share one PendingIntent here.
            return obj is PendingIntent other && other.kind == kind && other.RequestCode == RequestCode
                && other.Intent.Action == Intent.Action && other.Intent.ComponentType == Intent.ComponentType;
        }

        public override int GetHashCode()
        {
            return (kind + RequestCode + Intent.Action + Intent.ComponentType).GetHashCode();
        }

        private static PendingIntent Get(string kind, Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            PendingIntent created = new PendingIntent(kind, context, requestCode, intent);
            lock (live)
            {
                int index = live.IndexOf(created);
                if (index >= 0)
                {
                    PendingIntent existing = live[index];
                    if ((flags & PendingIntentFlags.NoCreate) != 0)
                    {
                        return existing;
                    }
                    if ((flags & PendingIntentFlags.CancelCurrent) != 0)
                    {
                        existing.Cancel();
                    }
                    else
                    {
                        if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                        {
                            existing.Intent = intent;
                        }
                        return existing;
                    }
                }
                if ((flags & PendingIntentFlags.NoCreate) != 0)
                {
                    return null;
                }
                live.Add(created);
                return created;
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000
    }
}
