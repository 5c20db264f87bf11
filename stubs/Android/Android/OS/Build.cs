// Stand-in for the Android host (Android.OS.Build, BuildVersionCodes, Environment, FileUtils, IBinder, Binder, StrictMode, Vibrator): written from this app's calls.
using System;
using System.IO;
using Android.StandIn;

namespace Android.OS
{
    public partial class Build : Java.Lang.Object
    {
        public static string Brand => "standin";

        public static string Device => "standin";

        public static string Id => "QP1A.190711.020";

        public static string Manufacturer => "StandIn";

        public static string Model => "StandIn Phone";

        public static string Product => "standin";

        public partial class VERSION : Java.Lang.Object
        {
            public static string Release => "10";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public enum BuildVersionCodes
    {
        JellyBeanMr1 = 17,
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30
    }

    public partial class Environment : Java.Lang.Object
    {
        public static string DirectoryDownloads => "Download";

        public static string DirectoryPictures => "Pictures";

        public static string DirectoryDocuments => "Documents";

        /// <summary>The shared external storage: DataDir/external.</summary>
        public static Java.IO.File ExternalStorageDirectory => Phone.Folder("external");

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return Phone.Folder(Path.Combine("external", type));
        }
    }

    public partial class FileUtils : Java.Lang.Object
    {
        /// <summary>Copies the rest of one open file into another.</summary>
        public static long Copy(Java.IO.FileDescriptor @in, Java.IO.FileDescriptor @out)
        {
            long before = @out.Stream.Position;
            @in.Stream.CopyTo(@out.Stream);
            @out.Stream.Flush();
            return @out.Stream.Position - before;
        }
    }

    public partial interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public partial class Binder : Java.Lang.Object, IBinder
    {
        public Binder()
        {
        }

        protected Binder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public sealed partial class StrictMode : Java.Lang.Object
    {
    }

    public partial class Vibrator : Java.Lang.Object
    {
    }
}
