// Stand-in for the Android host (the service manager): started and bound services, run on the UI thread.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.StandIn
{
    /// <summary>Creates the app's services, calls OnCreate/OnStartCommand/OnBind/OnDestroy on the UI thread.</summary>
    public static class ServiceHost
    {
        private sealed class Running
        {
            public Service Service;
            public bool Started;
            public readonly List<IServiceConnection> Connections = new List<IServiceConnection>();
        }

        private static readonly Dictionary<Type, Running> running = new Dictionary<Type, Running>();
        private static int startId;

        /// <summary>The services running now (created and not destroyed).</summary>
        public static List<Service> Services
        {
            get
            {
                lock (running)
                {
                    List<Service> list = new List<Service>();
                    foreach (Running r in running.Values)
                    {
                        list.Add(r.Service);
                    }
                    return list;
                }
            }
        }

        internal static ComponentName Start(Context context, Intent intent)
        {
            Type type = ServiceType(intent);
            if (type == null)
            {
                return null;
            }
            Phone.Post(() =>
            {
                Running r = Get(type);
                r.Started = true;
                r.Service.OnStartCommand(intent, StartCommandFlags.None, ++startId);
            });
            return new ComponentName(context, type);
        }

        internal static bool Stop(Intent intent)
        {
            Type type = ServiceType(intent);
            if (type == null)
            {
                return false;
            }
            Phone.Post(() =>
            {
                Running r;
                lock (running)
                {
                    running.TryGetValue(type, out r);
                }
                if (r != null)
                {
                    r.Started = false;
                    DestroyIfIdle(type, r);
                }
            });
            return true;
        }

        internal static void StopSelf(Service service)
        {
            Phone.Post(() =>
            {
                Type type = service.GetType();
                Running r;
                lock (running)
                {
                    running.TryGetValue(type, out r);
                }
                if (r != null && r.Service == service)
                {
                    r.Started = false;
                    DestroyIfIdle(type, r);
                }
            });
        }

        internal static bool Bind(Context context, Intent intent, IServiceConnection connection)
        {
            Type type = ServiceType(intent);
            if (type == null)
            {
                return false;
            }
            Phone.Post(() =>
            {
                Running r = Get(type);
                r.Connections.Add(connection);
                // OnBind runs again for every connection here. Android calls onBind once per
                // intent and hands the cached binder to later clients.
                IBinder binder = r.Service.OnBind(intent);
                connection.OnServiceConnected(new ComponentName(context, type), binder);
            });
            return true;
        }

        internal static void Unbind(IServiceConnection connection)
        {
            Phone.Post(() =>
            {
                List<KeyValuePair<Type, Running>> all;
                lock (running)
                {
                    all = new List<KeyValuePair<Type, Running>>(running);
                }
                foreach (KeyValuePair<Type, Running> pair in all)
                {
                    if (pair.Value.Connections.Remove(connection))
                    {
                        if (pair.Value.Connections.Count == 0)
                        {
                            // Android passes the intent that was bound. This stub always passes
                            // null.
                            pair.Value.Service.OnUnbind(null);
                        }
                        DestroyIfIdle(pair.Key, pair.Value);
                    }
                }
            });
        }

        private static Type ServiceType(Intent intent)
        {
            Type type = intent.ComponentType ?? intent.Component?.StandInType;
            return type != null && typeof(Service).IsAssignableFrom(type) ? type : null;
        }

        private static Running Get(Type type)
        {
            Running r;
            lock (running)
            {
                if (running.TryGetValue(type, out r))
                {
                    return r;
                }
                r = new Running { Service = (Service)Phone.Create(type) };
                running[type] = r;
            }
            r.Service.OnCreate();
            return r;
        }

        private static void DestroyIfIdle(Type type, Running r)
        {
            if (r.Started || r.Connections.Count > 0)
            {
                return;
            }
            lock (running)
            {
                running.Remove(type);
            }
            r.Service.OnDestroy();
        }
    }
}
