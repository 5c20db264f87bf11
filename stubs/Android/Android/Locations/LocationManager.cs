// Stand-in for the Android host (Android.Locations.LocationManager, ILocationListener): written from this app's calls.
using System.Collections.Generic;

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public partial interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider)
        {
        }

        void OnProviderEnabled(string provider)
        {
        }

        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras)
        {
        }
    }

    /// <summary>
    /// The GPS and network providers are on while the device's location setting is on (console `location on|off`);
    /// fixes come from the console's `gps LAT LON` (Android.StandIn.SystemServices.SetLocation).
    /// </summary>
    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        internal static readonly List<ILocationListener> Listeners = new List<ILocationListener>();

        public bool IsLocationEnabled => Android.StandIn.SystemServices.LocationEnabled;

        public bool IsProviderEnabled(string provider)
        {
            return provider == PassiveProvider || Android.StandIn.SystemServices.LocationEnabled;
        }

        public Location GetLastKnownLocation(string provider)
        {
            return Android.StandIn.SystemServices.LastLocation;
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (Listeners)
            {
                if (!Listeners.Contains(listener))
                {
                    Listeners.Add(listener);
                }
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (Listeners)
            {
                Listeners.Remove(listener);
            }
        }
    }
}
