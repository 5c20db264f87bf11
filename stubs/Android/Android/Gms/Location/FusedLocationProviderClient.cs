// Stand-in for the Android host (Android.Gms.Location: fused location client, callbacks, requests): written from this app's calls.
using System.Collections.Generic;

namespace Android.Gms.Location
{
    public partial class LocationServices : Java.Lang.Object
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Android.Content.Context context)
        {
            return new FusedLocationProviderClient();
        }
    }

    /// <summary>
    /// The last location is the console's `gps` value while the location setting is on (else null); active
    /// callbacks receive each new value on the UI thread.
    /// </summary>
    public partial class FusedLocationProviderClient : Java.Lang.Object
    {
        internal static readonly List<LocationCallback> Callbacks = new List<LocationCallback>();

        public System.Threading.Tasks.Task<global::Android.Locations.Location> GetLastLocationAsync()
        {
            return System.Threading.Tasks.Task.FromResult(Android.StandIn.SystemServices.LastLocation);
        }

        public Android.Gms.Tasks.Task LastLocation => new Android.Gms.Tasks.Task(Android.StandIn.SystemServices.LastLocation);

        public System.Threading.Tasks.Task<LocationAvailability> GetLocationAvailabilityAsync()
        {
            return System.Threading.Tasks.Task.FromResult(new LocationAvailability(Android.StandIn.SystemServices.LastLocation != null));
        }

        /// <summary>
        /// The request's interval, priority and smallest displacement are ignored here, and so is
        /// the looper; Android honours them.
        /// </summary>
        public Android.Gms.Tasks.Task RequestLocationUpdates(LocationRequest request, LocationCallback callback, Android.OS.Looper looper)
        {
            lock (Callbacks)
            {
                if (!Callbacks.Contains(callback))
                {
                    Callbacks.Add(callback);
                }
            }
            // As on a device, an active request soon gets the current fix.
            var last = Android.StandIn.SystemServices.LastLocation;
            if (last != null)
            {
                Android.StandIn.Phone.Post(() => callback.OnLocationResult(LocationResult.Create(new List<global::Android.Locations.Location> { last })));
            }
            return new Android.Gms.Tasks.Task(null);
        }

        public System.Threading.Tasks.Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Android.OS.Looper looper)
        {
            RequestLocationUpdates(request, callback, looper);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public Android.Gms.Tasks.Task RemoveLocationUpdates(LocationCallback callback)
        {
            lock (Callbacks)
            {
                Callbacks.Remove(callback);
            }
            return new Android.Gms.Tasks.Task(null);
        }

        public System.Threading.Tasks.Task RemoveLocationUpdatesAsync(LocationCallback callback)
        {
            RemoveLocationUpdates(callback);
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }

    public partial class LocationCallback : Java.Lang.Object
    {
        public LocationCallback()
        {
        }

        protected LocationCallback(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnLocationResult(LocationResult result)
        {
        }

        public virtual void OnLocationAvailability(LocationAvailability locationAvailability)
        {
        }
    }

    public partial class LocationResult : Java.Lang.Object
    {
        LocationResult(IList<global::Android.Locations.Location> locations)
        {
            Locations = locations;
        }

        public IList<global::Android.Locations.Location> Locations { get; }

        public global::Android.Locations.Location LastLocation => Locations.Count == 0 ? null : Locations[Locations.Count - 1];

        public static LocationResult Create(IList<global::Android.Locations.Location> locations)
        {
            return new LocationResult(locations);
        }
    }

    public partial class LocationAvailability : Java.Lang.Object
    {
        internal LocationAvailability(bool available)
        {
            IsLocationAvailable = available;
        }

        public bool IsLocationAvailable { get; }
    }

    public partial class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;
        public const int PriorityBalancedPowerAccuracy = 102;
        public const int PriorityLowPower = 104;
        public const int PriorityNoPower = 105;

        public static LocationRequest Create()
        {
            return new LocationRequest();
        }

        public long Interval { get; private set; }

        public long FastestInterval { get; private set; }

        public int Priority { get; private set; } = PriorityBalancedPowerAccuracy;

        public float SmallestDisplacement { get; private set; }

        public LocationRequest SetInterval(long millis)
        {
            Interval = millis;
            return this;
        }

        public LocationRequest SetFastestInterval(long millis)
        {
            FastestInterval = millis;
            return this;
        }

        public LocationRequest SetPriority(int priority)
        {
            Priority = priority;
            return this;
        }

        public LocationRequest SetSmallestDisplacement(float meters)
        {
            SmallestDisplacement = meters;
            return this;
        }
    }
}
