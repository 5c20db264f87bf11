using Android.App;
using Android.Content;
using SiProven.Droid.Job;
using SiProven.Droid.Position;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// After a reboot (or a crash report) the background work of an open session is armed again:
    /// the monitor alarm, and within an open work day the sync alarm and the location tracking.
    /// </summary>
    [BroadcastReceiver(Enabled = true)]
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    public class RebooCompletedReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent?.Action == "android.intent.action.BOOT_COMPLETED")
                ConsolidateAppServices(context);
        }

        public static void ConsolidateAppServices(Context context)
        {
            if (!Cls_Login.IsLogged)
                return;

            MonitorJob.StartNow();

            if (SiProVen.Current.IsDayInitialized() != null)
            {
                SyncJob.StartNow();
                if (PositionUtils.RequestingLocationUpdates)
                    context.StartService(new Intent(context, typeof(PositionService)));
            }
        }
    }
}
