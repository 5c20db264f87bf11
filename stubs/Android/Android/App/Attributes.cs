// Stand-in for the Android host (Android.App.ActivityAttribute, ApplicationAttribute, Result): written from this app's calls.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public Android.Content.PM.LaunchMode LaunchMode { get; set; }

        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public partial class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }

        public string Icon { get; set; }

        public string Label { get; set; }

        public string NetworkSecurityConfig { get; set; }

        public string RoundIcon { get; set; }

        public bool SupportsRtl { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }
}
