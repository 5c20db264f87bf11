// Stand-in for the Android host (Android.Content.Context): written from this app's calls.
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.StandIn;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string InputMethodService = "input_method";
        public const string JobSchedulerService = "jobscheduler";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext => (Context)Phone.Application ?? this;

        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual string PackageName => Phone.Resources.PackageName;

        public virtual Resources Resources => Resources.Instance;

        public virtual Java.IO.File FilesDir => Phone.Folder("files");

        public virtual Java.IO.File CacheDir => Phone.Folder("cache");

        public string GetString(int resId)
        {
            return Phone.Resources.GetString(resId);
        }

        public string GetString(int resId, params object[] formatArgs)
        {
            return Phone.Resources.GetString(resId, formatArgs);
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == ClipboardService)
            {
                return ClipboardManager.Instance;
            }
            return SystemServices.Get(this, name);
        }

        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs)
        {
            return new TypedArray(set as XmlAttributes, attrs);
        }

        public TypedArray ObtainStyledAttributes(int[] attrs)
        {
            return new TypedArray(null, attrs);
        }

        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            return Phone.Folder(type == null ? "external/files" : "external/files/" + type);
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            return Broadcasts.Register(this, receiver, filter);
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            Broadcasts.Unregister(receiver);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Broadcasts.Send(this, intent);
        }

        public virtual void StartActivity(Intent intent)
        {
            ActivityStack.Start(this, intent, -1, null);
        }

        public virtual ComponentName StartService(Intent service)
        {
            return ServiceHost.Start(this, service);
        }

        public virtual bool StopService(Intent service)
        {
            return ServiceHost.Stop(service);
        }

        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            // The flags are not passed on, so AutoCreate has no effect here, while Android does
            // not create a stopped service for a bind without it.
            return ServiceHost.Bind(this, service, conn);
        }

        public virtual void UnbindService(IServiceConnection conn)
        {
            ServiceHost.Unbind(conn);
        }
    }

    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768
    }

    [Flags]
    public enum Bind
    {
        None = 0,
        AutoCreate = 1
    }
}
