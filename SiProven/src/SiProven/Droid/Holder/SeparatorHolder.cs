using Android.Graphics;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;

using SiProven.Droid.Adapter;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;

using SiProVen.Shared.Entities;
using static Android.Views.View;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Section separator row; it has no input, so toggling has nothing to enable.
    /// </summary>
    public class SeparatorHolder : BaseEncuestaHolder
    {
        public SeparatorHolder(View itemView, int activityId) : base(itemView, activityId)
        {
        }

        public override void Toggle(bool state)
        {
        }
    }
}
