using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid.Position
{
    /// <summary>
    /// Location tracking of the work day. While started it receives fused location updates and
    /// keeps Location and SiProVen.Position current; screens bind to it through
    /// PositionServiceConnection. Stopping the service removes the updates.
    /// </summary>
    [Service]
    public class PositionService : Service
    {
        private const long UpdateInterval = 60 * 1000;

        private FusedLocationProviderClient Client;
        private LocationCallbackImpl Callback;

        public Location Location { get; set; }

        /// <summary>
        /// Location used when none can be read: 0,0 stamped now.
        /// </summary>
        public static Location EmptyLocation { get { return Cls_Utils.EmptyLocation(); } }

        public override IBinder OnBind(Intent intent)
        {
            return new PositionServiceBinder(this);
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            RequestLocationUpdates();
            return StartCommandResult.NotSticky;
        }

        public override void OnDestroy()
        {
            RemoveLocationUpdates();
            base.OnDestroy();
        }

        /// <summary>
        /// Asks for high-accuracy updates every minute, and reports the last known location at
        /// once. A second call while updates run does nothing.
        /// </summary>
        public void RequestLocationUpdates()
        {
            if (Callback != null)
                return;

            Client = LocationServices.GetFusedLocationProviderClient(this);
            Callback = new LocationCallbackImpl { Service = this };
            var request = LocationRequest.Create()
                .SetInterval(UpdateInterval)
                .SetFastestInterval(UpdateInterval / 2)
                .SetPriority(LocationRequest.PriorityHighAccuracy);
            Client.RequestLocationUpdates(request, Callback, Looper.MainLooper);
            Client.LastLocation.AddOnCompleteListener(new GetLastLocationOnCompleteListener { Service = this });
        }

        public void RemoveLocationUpdates()
        {
            if (Client != null && Callback != null)
                Client.RemoveLocationUpdates(Callback);
            Callback = null;
        }

        /// <summary>
        /// The newest location becomes the app's position, stamped with the location's time.
        /// </summary>
        public void OnNewLocation(Location location)
        {
            if (location == null)
                return;
            Location = location;
            SiProVen.Position = location.ToPosition();
        }
    }
}
