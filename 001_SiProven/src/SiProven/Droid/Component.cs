using SharedAlert = SiProVen.Shared.Application.Component.Alert;
using SharedView = SiProVen.Shared.Application.Component.View;

namespace SiProven.Droid
{
    /// <summary>
    /// The screens in SiProven.Droid.* write Component.View.X / Component.Alert.X with only
    /// SiProVen.Shared.Application imported, which does not bring the Component namespace in.
    /// This gives those names the shared values, so they reach BaseActivity and BaseDialog.
    /// </summary>
    public static class Component
    {
        public static class View
        {
            public const SharedView RecyclerView = SharedView.RecyclerView;
            public const SharedView Refresher = SharedView.Refresher;
            public const SharedView Progress = SharedView.Progress;
            public const SharedView Content = SharedView.Content;
        }

        public static class Alert
        {
            public const SharedAlert Info = SharedAlert.Info;
            public const SharedAlert Error = SharedAlert.Error;
        }
    }
}
