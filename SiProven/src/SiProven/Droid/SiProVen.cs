/*
 * Android application object that, on startup, publishes itself as Current and seeds the shared
 * Position with the current time. It also hooks activity lifecycle callbacks, routes unhandled
 * exceptions to ErrorActivity, listens for finished downloads, and restarts monitoring if the
 * newest monitor record is stale. Most members query live device state, such as version, network,
 * location mode, automatic time settings, battery and first access, through system services or
 * settings, branching on SDK level. The static Log overloads that take no tag read the app_tag
 * resource through Current, so they depend on OnCreate having run.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Android.Util;

using SiProVen.Shared.Application;
using SiProVen.Shared.Application;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Base;
using SiProVen.Shared.Entities;
using Repository = SiProven.Droid.Database.Repository;
using Android.Runtime;
using SiProven.Droid.Receiver;
using SiProven.Droid.Position;
using static SiProVen.Shared.Entities.Actividad;
using SiProven.Droid.Job;

namespace SiProven.Droid
{
    [Application(Icon = "@mipmap/ic_launcher", RoundIcon = "@mipmap/ic_launcher_round", Label = "@string/ApplicationName", AllowBackup = false, SupportsRtl = true, NetworkSecurityConfig = "@xml/network_security_config")]
    public class SiProVen : Application, Application.IActivityLifecycleCallbacks
    {
        public static string SiProVenTag = "SiProVen";

        /// <summary>
        /// Shared across the app and set in OnCreate with an empty location and the System
        /// indicator; IsDayInitialized compares an operation's start day against its Date.
        /// </summary>
        public static Position.Position Position { get; set; }

        DownloadCompleteReceiver OnDownloadCompleteReceiver;

        /// <summary>
        /// Defaults to null and this class never assigns it, since the lifecycle callbacks below
        /// are empty, so readers must handle null.
        /// </summary>
        public BaseActivity CurrentActivity { get; set; } = null;
        /// <summary>
        /// Assigned at the start of OnCreate; the static Log overloads that resolve app_tag
        /// dereference it.
        /// </summary>
        public static SiProVen Current { get; private set; }
        

        /// <summary>
        /// Xamarin.Android builds the application object through this JNI handle constructor, so it
        /// must exist even though it adds nothing.
        /// </summary>
        public SiProVen(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            
        }
        protected override void Dispose(bool disposing)
        {
            // Removes the handler attached in OnCreate so the static event no longer references
            // this instance.
            AndroidEnvironment.UnhandledExceptionRaiser -= HandleUnhandledException;
            base.Dispose(disposing);
        }
        public bool IsDebug
        {
            get { return Cls_Login.IsDebugMode; }
        }
        public int VersionCode
        {
            get
            {
                // Before API 28 the int VersionCode is read; from API 28 LongVersionCode is cast
                // to int, which keeps only its low 32 bits.
                if (Build.VERSION.SdkInt < BuildVersionCodes.P)
                {
                    return PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
                }
                else
                {
                    return (int)PackageManager.GetPackageInfo(PackageName, 0).LongVersionCode;
                }
            }
        }
        public string VersionName
        {
            get { return PackageManager.GetPackageInfo(PackageName, 0).VersionName; }
        }

        public static void Debug(string message, string tag = "")
        {
            Android.Util.Log.Debug(tag, message);
        }
        /// <summary>
        /// A call with only a message binds here rather than to the overload with an optional tag,
        /// because C# prefers the candidate that needs no defaulted parameters, so the tag is
        /// SiProVenTag instead of empty.
        /// </summary>
        public static void Debug(string message) => Debug(message, SiProVenTag);

        public override void OnCreate()
        {
            base.OnCreate();
            // Set before any other step so that anything OnCreate triggers, including the
            // exception handler and the Log overloads, can reach Current.
            Current = this;
            Android.Support.V7.App.AppCompatDelegate.CompatVectorFromResourcesEnabled = true;

            ResolveDeathOnFileUriExposure();
            // A delegate is stored rather than a path, so the downloads directory is resolved on
            // each use.
            global::SiProVen.Shared.WebServices.Cls_ServiceRequest.DownloadDirectory = () => Database.FileAccessHelper.GetDirectory(Database.FileAccessHelper.Directory.Downloads);

            Position = new Position.Position
            {
                Date = DateTime.Now,
                Location = Cls_Utils.EmptyLocation(),
                Indicator = DateStatus.System
            };

            // Register for activity life cycle events.
            RegisterActivityLifecycleCallbacks(this);
            
            // Inicializa libreria lector de barcode
            ZXing.Mobile.MobileBarcodeScanner.Initialize(this);

            // Paired with the removal in Dispose.
            AndroidEnvironment.UnhandledExceptionRaiser += HandleUnhandledException;
            //Register Broadcast Receiver for completed downloads.
            OnDownloadCompleteReceiver = new DownloadCompleteReceiver();
            // DownloadManager broadcasts this action when a download finishes, and the receiver
            // handles it.
            RegisterReceiver(OnDownloadCompleteReceiver, new IntentFilter("android.intent.action.DOWNLOAD_COMPLETE"));

            // This is async void, so OnCreate returns without waiting for the database query or
            // the restart it may cause.
            ConsolidateMonitor();
        }
        async void ConsolidateMonitor()
        {

            // Orders by monitor_id descending with LIMIT 1 to fetch only the newest monitor row,
            // if any.
            List<Monitor> result = await Repository.Instance.Connection.QueryAsync<Monitor>("SELECT * FROM monitor ORDER BY monitor_id DESC LIMIT 1;");
            var monitor = result?.FirstOrDefault();
            if (monitor != null)
            {
                try
                {
                    // DateTime.Parse uses the current culture; a fecha that fails to parse lands
                    // in the empty catch and ends the method.
                    var date = DateTime.Parse(monitor.fecha);
                    // For example, a record from 6 minutes ago gives 360 seconds, which is over
                    // 300, so monitoring restarts; at 4 minutes (240 seconds) nothing happens.
                    if ((DateTime.Now - date).TotalSeconds > 300)
                    {

                        // The Monitoreo checkpoint is awaited first, so MonitorJob starts only
                        // after the alarm helper finishes.
                        await AlarmHelper.CheckPointAsync(EnumTipoAlarma.Monitoreo);
                        MonitorJob.StartNow(false, true);



                    }

                }
                catch
                {

                }

            }
        }

        void ResolveDeathOnFileUriExposure()
        {
            // File-URI exposure checks begin at API 24, so older versions skip the call.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                try
                {
                    Java.Lang.Class.FromType(typeof(StrictMode)).GetMethod("disableDeathOnFileUriExposure").Invoke(null);
                }
                catch (Exception e)
                {
                    System.Console.Write(e.StackTrace);
                }
            }
        }

        void HandleUnhandledException(object sender, RaiseThrowableEventArgs args)
        {

            // The single-argument Log overload tags this with the app_tag resource.
            Log("HandleUnhandledException");

            Exception throwable = args.Exception;
            // NewTask is required because the activity is started from the application context
            // rather than from an activity; the message and stack trace travel as extras.
            Intent errorActivity = new Intent(this, typeof(ErrorActivity))
                .PutExtra("SiProVen_StackTrace", throwable.StackTrace)
                .PutExtra("SiProVen_Message", throwable.Message)
                .AddFlags(ActivityFlags.NewTask);
            StartActivity(errorActivity);
        }

        public void InitService(bool isFromAlarm, Action continueAction = null)
        {
            // The service is started from a thread-pool task, so InitService returns immediately.
            Task.Run(() => {
                Intent service = new Intent(ApplicationContext, typeof(SynchronizationService));
                // The action lets SynchronizationService tell alarm-triggered starts apart from
                // direct ones, which carry a null action.
                if (isFromAlarm)
                    service.SetAction("SIPROVEN_ServiceActionRepeated");
                else
                    service.SetAction(null);
                ApplicationContext.StartService(service);
             
            }).ContinueWith(task =>
            {
                // ContinueWith without options runs whether the start succeeded or threw, so
                // continueAction is called in either case.
                continueAction?.Invoke();
                
            });
        }
        /// <summary>
        /// Returns the stored current operation only if it exists, is Iniciada and its start falls
        /// on the same calendar day as Position.Date; otherwise, including on any exception, it
        /// returns null.
        /// </summary>
        public Operacion IsDayInitialized()
        {
            try
            {
                ISharedPreferences preferences = AppPreferences.Instance.Preferences;

                if (preferences.Contains("GKMobileCurrentOperation"))
                {
                    int operacion_id = preferences.GetInt("GKMobileCurrentOperation", 0);
                    var task = Repository.Instance.Connection.FindAsync<Operacion>(operacion_id);
                    // Wait blocks the calling thread until the async lookup completes.
                    task.Wait();
                    Operacion operacion = task.Result;
                    if (operacion != null)
                    {
                        // The start date is parsed with RoundtripKind; for example, a start at
                        // 23:50 on the day before Position.Date gives null even if the operation
                        // is still Iniciada.
                        DateTime fecha_inicio = DateTime.Parse(operacion.fecha_inicio, null, DateTimeStyles.RoundtripKind);
                        bool isToday = fecha_inicio.Date == Position.Date.Date;
                        return isToday && operacion.Estatus == Operacion.Status.Iniciada ? operacion : null;
                    }


                }
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// Comprobar activacion de opcion automático del dispositivo para el uso de la fecha y hora detectadas por la red
        /// </summary>
        public static bool HasAutomaticDate()
        {
            // From API 17 the flag lives in Settings.Global, earlier in Settings.System; the
            // default 0 treats a missing setting as off.
            return Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1 ? Settings.Global.GetInt(Android.App.Application.Context.ContentResolver, Settings.Global.AutoTime, 0) == 1
                     : Settings.System.GetInt(Android.App.Application.Context.ContentResolver, Settings.System.AutoTime, 0) == 1;
        }
        /// <summary>
        /// Comprobar activacion opcion automático del dispositivo para el uso la zona horaria suministrada por la red movil
        /// </summary>
        public static bool HasAutomaticTimeZone()
        {
            // Same version split and default as HasAutomaticDate, applied to the time zone flag.
            return Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1 ? Settings.Global.GetInt(Android.App.Application.Context.ContentResolver, Settings.Global.AutoTimeZone, 0) == 1
                   : Settings.System.GetInt(Android.App.Application.Context.ContentResolver, Settings.System.AutoTimeZone, 0) == 1;
        }

        public static void ShowSettingsAlert(Context context)
        {
            // The positive action opens the system location source settings; the cancel action
            // only dismisses the dialog.
            Cls_Utils.Confirm(context,
                Resource.String.dlg_gps_not_enable,
                Resource.String.dlg_title_error,
                Resource.String.dlg_gps_not_enable_msg,
                (sender, e) => context.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings)),
                Resource.String.dlg_gps_not_enable_cancel,
                (sender, e) => ((Dialog)sender).Dismiss(),
                Resource.Drawable.ic_action_error,
                Resource.Color.colorPrimary,
                false);
        }

        public bool GPS
        {
            get
            {
                LocationManager mgr = (LocationManager)GetSystemService(Context.LocationService);
                // Checks only the GPS provider, so this can be false while IsLocationEnabled is
                // true in network-only mode.
                return mgr.IsProviderEnabled(LocationManager.GpsProvider);
            }
        }
        public bool IsLocationEnabled
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    SecurityLocationMode mode = SecurityLocationMode.Off;
                    try
                    {
                        // Available from KitKat; if the setting is missing, mode stays Off and the
                        // result is false.
                        mode = (SecurityLocationMode)Settings.Secure.GetInt(ContentResolver, Settings.Secure.LocationMode);
                    }
                    catch (Android.Provider.Settings.SettingNotFoundException e)
                    {
                        System.Console.Write(e.StackTrace);
                    }

                    return mode != SecurityLocationMode.Off;
                }
                else
                {
                    // Before KitKat, a non-empty allowed-providers list counts as enabled.
                    return !string.IsNullOrEmpty(Settings.Secure.GetString(ContentResolver, Settings.Secure.LocationProvidersAllowed));
                }
            }
        }

        public ConnectivityManager NetworkService
        {
            get { return (ConnectivityManager)GetSystemService(Context.ConnectivityService); }
        }
        public bool IsConnected
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    Network active = NetworkService.ActiveNetwork;
                    if (active == null)
                        return false;
                    NetworkCapabilities capabilities = NetworkService.GetNetworkCapabilities(active);
                    // From API 23 the active network counts as connected only if its capabilities
                    // list Wi-Fi, cellular, Ethernet or Bluetooth transport.
                    return (capabilities != null) && (capabilities.HasTransport(TransportType.Wifi) || capabilities.HasTransport(TransportType.Cellular) || capabilities.HasTransport(TransportType.Ethernet) || capabilities.HasTransport(TransportType.Bluetooth));
                }
                else
                {
                    NetworkInfo activeConnection = NetworkService.ActiveNetworkInfo;
                    // Before API 23 the deprecated NetworkInfo connection state is used instead.
                    return (activeConnection != null) && activeConnection.IsConnected;
                }
            }
        }
        public Monitor.NetWork Network
        {
            // Wi-Fi is tested first, so a network reporting both transports yields WiFi; None when
            // neither applies.
            get { return IsWifi ? Monitor.NetWork.WiFi : (IsMobile ? Monitor.NetWork.Mobile : Monitor.NetWork.None); }
        }
        public bool IsWifi
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    Network active = NetworkService.ActiveNetwork;
                    NetworkCapabilities capabilities = NetworkService.GetNetworkCapabilities(active);
                    return (capabilities != null) && capabilities.HasTransport(TransportType.Wifi);
                }
                else
                {
                    NetworkInfo activeConnection = NetworkService.ActiveNetworkInfo;
                    return (activeConnection != null) && (activeConnection.Type == ConnectivityType.Wifi);
                }
            }
        }
        public bool IsMobile
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    Network active = NetworkService.ActiveNetwork;
                    NetworkCapabilities capabilities = NetworkService.GetNetworkCapabilities(active);
                    return (capabilities != null) && capabilities.HasTransport(TransportType.Cellular);
                }
                else
                {
                    NetworkInfo activeConnection = NetworkService.ActiveNetworkInfo;
                    return (activeConnection != null) && (activeConnection.Type == ConnectivityType.Mobile);
                }
            }
        }
        public bool MobileDataEnabled
        {
            get
            {
                bool status_datos_mobile = false;
                TelephonyManager telephony = (TelephonyManager)GetSystemService(Context.TelephonyService);
                // Reported only when the SIM is ready; otherwise the result stays false.
                if (telephony.SimState == SimState.Ready)
                {
                    // The mobile_data setting defaults to 1, so a device without it counts as
                    // enabled.
                    status_datos_mobile = Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1 ? Settings.Global.GetInt(ContentResolver, "mobile_data", 1) == 1 : Settings.Secure.GetInt(ContentResolver, "mobile_data", 1) == 1;
                }
                return status_datos_mobile;
            }
        }
        public bool IsFirstAccess
        {
            get
            {
                ISharedPreferences prefs = AppPreferences.Instance.Preferences;
                // The first read stores true; the value stays true until CommitFirstAccess writes
                // false.
                if (!prefs.Contains("_FirstTime"))
                    prefs.Edit().PutBoolean("_FirstTime", true).Apply();
                return prefs.GetBoolean("_FirstTime", true);
            }
        }
        public void CommitFirstAccess()
        {
            AppPreferences.Instance.Editor.PutBoolean("_FirstTime", false).Apply();
        }
        public BatteryInfo BatteryInfo
        {
            get
            {
                BatteryInfo result = new BatteryInfo();
                // Registering a null receiver for the sticky battery broadcast returns its last
                // intent without leaving a receiver registered.
                var batteryStatus = Android.App.Application.Context.RegisterReceiver(null, new IntentFilter(Intent.ActionBatteryChanged));
                int level = batteryStatus.GetIntExtra("level", -1);
                int scale = batteryStatus.GetIntExtra("scale", -1);

                result.Level = level;
                result.Scale = scale;

                // If either extra is missing, the raw -1 values are kept and BatteryLevel falls
                // back to 50.
                if ((level == -1) || (scale == -1))
                {
                    result.BatteryLevel = 50;
                    return result;
                }

                // The percentage is level over scale times 100; level 45 with scale 50 gives 90. A
                // scale of 0 is replaced by 100.
                result.BatteryLevel = (float)level / (float)(scale <= 0 ? 100 : scale) * 100;
                return result;
            }
        }
        public string GetString(int resId)
        {
            return ApplicationContext.GetString(resId);
        }
        public static void Log(string tag, string msg)
        {
            Android.Util.Log.Debug(tag, msg);
        }
        public static void Log(string tag, string msg, params object[] args)
        {
            // msg is a composite format string, so literal braces must be doubled or string.Format
            // throws.
            Android.Util.Log.Debug(tag, string.Format(msg, args));
        }
        public static void Log(EnumLogLevel level, string msg)
        {
            // Uses the app_tag resource as the tag, which requires Current.
            Log(level, Current.GetString(Resource.String.app_tag), msg);
        }
        public static void Log(EnumLogLevel level, string tag, string msg)
        {
            // Maps each level to the matching Android log call; any other value logs nothing.
            switch (level)
            {
                case EnumLogLevel.Debug:
                    Android.Util.Log.Debug(tag, msg);
                    break;
                case EnumLogLevel.Info:
                    Android.Util.Log.Info(tag, msg);
                    break;
                case EnumLogLevel.Verbose:
                    Android.Util.Log.Verbose(tag, msg);
                    break;
                case EnumLogLevel.Warning:
                    Android.Util.Log.Warn(tag, msg);
                    break;
                case EnumLogLevel.Error:
                    Android.Util.Log.Error(tag, msg);
                    break;
                case EnumLogLevel.Wtf:
                    Android.Util.Log.Wtf(tag, msg);
                    break;
                default:
                    break;
            }
        }
        public static void Log(string msg)
        {
            Android.Util.Log.Debug(Current.GetString(Resource.String.app_tag), msg);
        }
        
        /// <summary>
        /// These callbacks are wired by RegisterActivityLifecycleCallbacks in OnCreate, but none of
        /// them acts on the activity.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }
        public void OnActivityDestroyed(Activity activity)
        {
        }
        public void OnActivityPaused(Activity activity)
        {
        }
        public void OnActivityResumed(Activity activity)
        {
        }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }
        public void OnActivityStarted(Activity activity)
        {
        }
        public void OnActivityStopped(Activity activity)
        {
        }
        public bool IsHighAccuracyConfig
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    SecurityLocationMode mode = SecurityLocationMode.Off;
                    try
                    {
                        mode = Cls_Utilities.ParseTo<SecurityLocationMode>(Settings.Secure.GetInt(ContentResolver, Settings.Secure.LocationMode));
                    }
                    catch (Android.Provider.Settings.SettingNotFoundException e)
                    {
                        System.Console.Write(e.StackTrace);
                    }
                    // True only in HighAccuracy mode; from KitKat, battery-saving and device-only
                    // modes give false.
                    return mode != SecurityLocationMode.Off && mode == SecurityLocationMode.HighAccuracy;
                }
                else
                {
                    // Before KitKat any allowed provider counts, the same test as
                    // IsLocationEnabled.
                    return !string.IsNullOrEmpty(Settings.Secure.GetString(ContentResolver, Settings.Secure.LocationProvidersAllowed));
                }
            }
        }
    }
}
