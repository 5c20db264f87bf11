/*
 * Holds a timestamped position record and the binding plumbing for PositionService. The binder
 * hands the service instance to a connecting client. The connection stores that instance on a
 * BaseActivity, sets its Bound flag and raises ServiceConnected; on disconnection it clears both.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Locations;
using Android.Util;
using Android.Runtime;
using Android.Gms.Location;
using SiProVen.Shared.Entities;
using SiProven.Droid.Base;

namespace SiProven.Droid.Position
{
    public class Position
    {
        public global::SiProVen.Shared.Entities.Actividad.DateStatus Indicator { get; set; }

        public DateTime Date { get; set; }

        public Location Location { get; set; }

        /// <summary>
        /// Formats only Date, not Location. The Z in the pattern is a literal, so the text is
        /// marked UTC whether or not Date holds UTC time.
        /// </summary>
        public string ToSiProVen()
        {
            return Date.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        }

    }

    public class PositionServiceBinder : Binder
    {
        protected PositionService service;

        public PositionService Service
        {
            get { return service; }
        }

        public PositionServiceBinder(PositionService service)
        {
            this.service = service;
        }

        public PositionService GetLocationUpdatesService()
        {
            return this.service;
        }

    }

    public class PositionServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public BaseActivity Activity { get; set; }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // Expects the bound service to return a PositionServiceBinder; any other IBinder makes
            // this cast throw.
            PositionServiceBinder binder = (PositionServiceBinder)service;
            Activity.PositionService = binder.GetLocationUpdatesService();
            Activity.Bound = true;

            ServiceConnected?.Invoke(this, new PositionServiceConnectedEventArgs() { Binder = binder });
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Activity.PositionService = null;
            Activity.Bound = false;
        }

        /// <summary>
        /// Starts with an empty handler, so the event is not null unless it is explicitly set to
        /// null.
        /// </summary>
        public event EventHandler<PositionServiceConnectedEventArgs> ServiceConnected = delegate { };
        
    }

    public class PositionServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
