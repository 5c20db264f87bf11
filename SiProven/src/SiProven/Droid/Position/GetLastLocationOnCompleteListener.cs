/*
 * Stores a successful, non-null last-location result on the assigned PositionService and then
 * passes it to OnNewLocation; failed or empty results are ignored.
 */
using System;
using Android.Gms.Tasks;
using Android.Locations;

namespace SiProven.Droid.Position
{
    public class GetLastLocationOnCompleteListener : Java.Lang.Object, IOnCompleteListener
    {
        public PositionService Service { get; set; }

        public void OnComplete(Task task)
        {
            if (task.IsSuccessful && task.Result != null)
            {
                Service.Location = (Location)task.Result;
                Service.OnNewLocation(Service.Location);
            }
        }
    }
}
