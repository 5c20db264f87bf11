/*
 * On each broadcast, calls OnSync when the receiving context implements ISyncronizable; any other
 * context is ignored.
 */
using Android.Content;
using SiProven.Droid.Interface;

namespace SiProven.Droid.Receiver
{
    public class SyncTickReceiver : BroadcastReceiver 
    {
        public override void OnReceive(Context context, Intent intent)
        {
            ISyncronizable activity = context as ISyncronizable;

            if (activity != null)
            {
                activity.OnSync();
            }
        }
    }
}
