/*
 * Relays each location result delivered to this callback to the assigned PositionService, passing
 * only the result's last location.
 */
using Android.Gms.Location;

namespace SiProven.Droid.Position
{
    class LocationCallbackImpl : LocationCallback 
    {
        public PositionService Service { get; set; }

        public override void OnLocationResult(LocationResult result)
        {
            base.OnLocationResult(result);
            Service.OnNewLocation(result.LastLocation);
        }

    }
}
