/*
 * Listens for connectivity broadcasts and forwards whether the device lost connectivity to one
 * static callback.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using System;

namespace SiProven.Droid.FrameWork
{
    [BroadcastReceiver]
    [IntentFilter(new[] { "android.net.conn.CONNECTIVITY_CHANGE" })]
    public class ConnectivityChangeReceiver : BroadcastReceiver
    {
        // Starts as a no-op so broadcasts are safe to handle before anything subscribes. Assigning
        // it replaces any previous handler.
        public static Action<bool> ConnectionChanged = (a) => { };
        public override void OnReceive(Context context, Intent intent)
        {
            // True means there is no connectivity. The extra defaults to false when absent, which
            // is reported as connected.
            var notConnected = intent.GetBooleanExtra(ConnectivityManager.ExtraNoConnectivity, false);
            ConnectionChanged(notConnected);

        }
    }
}
