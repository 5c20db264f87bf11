using Android.Views;
using System;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Photo holder variant that passes true as the third base argument; toggling keeps the photo
    /// holder behaviour.
    /// </summary>
    public class SignatureHolder : FotoHolder
    {
        public SignatureHolder(View itemView, int activityId,
            Action<int> listener = null, Action<int> previewListener = null,
            Action<int> deleteListener = null) : base(
                itemView,
                activityId,
                true,
                listener,
                previewListener,
                deleteListener)
        { }

        public override void Toggle(bool state)
        {
            base.Toggle(state);
        }
    }
}
