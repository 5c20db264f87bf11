// Stand-in for the Android host (Android.Content.PM: PackageManager, PackageInfo, enums): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.StandIn;

namespace Android.Content.PM
{
    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>
        /// Ignores packageName and flags and always describes this app; Android throws
        /// NameNotFoundException for an unknown package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            ResourceTable resources = Phone.Resources;
            return new PackageInfo
            {
                PackageName = resources.PackageName,
                VersionName = resources.VersionName,
                VersionCode = resources.VersionCode,
                LongVersionCode = resources.VersionCode
            };
        }

        /// <summary>Other apps that can handle an intent: the phone has a camera, a file picker, a viewer and settings.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            return new List<ResolveInfo> { new ResolveInfo() };
        }
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public long LongVersionCode { get; set; }

        public int VersionCode { get; set; }

        public string VersionName { get; set; }
    }

    public partial class ResolveInfo : Java.Lang.Object
    {
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x10000
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}
