/*
 * Hides the soft keyboard when the receiving context is a BaseActivity; any other context does
 * nothing.
 */
using Android.Content;
using SiProven.Droid.Base;

namespace SiProven.Droid.Receiver
{
    public class KeyboardReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            BaseActivity activity = context as BaseActivity;
            
            if (activity != null)
            {
                activity.HideKeyBoard();
            }
        }
    }
}
