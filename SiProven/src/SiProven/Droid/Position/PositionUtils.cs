/*
 * Stores in the app's shared preferences whether location updates are being requested, and picks
 * the text for the location-updates-stopped message. The flag and its existence check use the same
 * key, so callers can tell "never set" from "set to false". The message depends on whether a
 * current activity is recorded.
 */
using System;
using Android.Content;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;

namespace SiProven.Droid.Position
{
    public class PositionUtils
    {
        /// <summary>
        /// Reads false when the key has never been written; ExistsRequestLocationKey distinguishes
        /// that case.
        /// </summary>
        public static bool RequestingLocationUpdates
        {
            get { return AppPreferences.Instance.Preferences.GetBoolean("_RequestingLocationUpdates", false); }
        }

        public static void SetRequestingLocationUpdates(bool requestingLocationUpdates)
        {
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so the getter sees the new value immediately.
            AppPreferences.Instance.Editor.PutBoolean("_RequestingLocationUpdates", requestingLocationUpdates).Apply();
        }

        public static bool ExistsRequestLocationKey
        {
            get { return AppPreferences.Instance.Preferences.Contains("_RequestingLocationUpdates"); }
        }

        public static String GetText(Context context)
        {
            try
            {
                // -1 from GetCurrentActivity selects the location variant; any other value selects
                // the general text, and an exception falls back to the location variant.
                if (ActividadActualHelper.GetCurrentActivity() == -1)
                    return context.GetString(Resource.String.msg_location_updates_stopped_details_location);

                return context.GetString(Resource.String.msg_location_updates_stopped_details);
            }
            catch (Exception) { return context.GetString(Resource.String.msg_location_updates_stopped_details_location);}
        }

        public static String GetLocationTitle(Context context)
        {
            return context.GetString(Resource.String.location_updated);
        }
    }
}
