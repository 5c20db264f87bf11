// Stand-in for the Android host (the broadcast manager): registered and manifest receivers, explicit intents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Android.StandIn
{
    /// <summary>Delivers broadcasts on the UI thread to registered receivers, manifest receivers and explicit receiver classes.</summary>
    public static class Broadcasts
    {
        private sealed class Registration
        {
            public BroadcastReceiver Receiver;
            public IntentFilter Filter;
            public Context Context;
        }

        private static readonly List<Registration> registered = new List<Registration>();

        /// <summary>Every broadcast sent, oldest first (action or class).</summary>
        public static List<string> Sent { get; } = new List<string>();

        internal static Intent Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null)
            {
                lock (registered)
                {
                    registered.Add(new Registration { Receiver = receiver, Filter = filter, Context = context });
                }
            }
            if (filter != null && filter.HasAction(Intent.ActionBatteryChanged))
            {
                // The sticky battery broadcast: a charged phone.
                Intent battery = new Intent(Intent.ActionBatteryChanged);
                battery.PutExtra("level", 100);
                battery.PutExtra("scale", 100);
                battery.PutExtra("status", 5);
                battery.PutExtra("plugged", 0);
                // Only returned: Android would also hand this sticky intent to the new receiver's
                // OnReceive.
                return battery;
            }
            return null;
        }

        internal static void Unregister(BroadcastReceiver receiver)
        {
            lock (registered)
            {
                registered.RemoveAll(r => r.Receiver == receiver);
            }
        }

        /// <summary>Sends a broadcast (from any thread); receivers run on the UI thread.</summary>
        public static void Send(Context context, Intent intent)
        {
            lock (Sent)
            {
                Sent.Add(intent.Action ?? intent.ComponentType?.FullName);
            }
            Phone.Post(() => Deliver(intent));
        }

        private static void Deliver(Intent intent)
        {
            Context app = (Context)Phone.Application ?? Phone.Context;
            Type explicitType = intent.ComponentType ?? intent.Component?.StandInType;
            if (explicitType != null)
            {
                if (typeof(BroadcastReceiver).IsAssignableFrom(explicitType))
                {
                    ((BroadcastReceiver)Phone.Create(explicitType)).OnReceive(app, intent);
                }
                return;
            }
            if (intent.Action == null)
            {
                return;
            }
            List<Registration> targets;
            lock (registered)
            {
                targets = registered.Where(r => r.Filter != null && r.Filter.HasAction(intent.Action)).ToList();
            }
            foreach (Registration target in targets)
            {
                // A registered receiver hears the broadcast with the context that registered it.
                target.Receiver.OnReceive(target.Context ?? app, intent);
            }
            if (Phone.AppAssembly == null)
            {
                return;
            }
            foreach (Type type in Phone.AppAssembly.GetTypes())
            {
                BroadcastReceiverAttribute receiverAttribute = type.GetCustomAttribute<BroadcastReceiverAttribute>();
                if (receiverAttribute == null || !receiverAttribute.Enabled || type.IsAbstract || !typeof(BroadcastReceiver).IsAssignableFrom(type))
                {
                    continue;
                }
                // Any implicit action reaches manifest receivers here; apps targeting Android 8 or
                // later get most implicit broadcasts only through registered receivers.
                if (type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions != null && f.Actions.Contains(intent.Action)))
                {
                    ((BroadcastReceiver)Phone.Create(type)).OnReceive(app, intent);
                }
            }
        }
    }
}
