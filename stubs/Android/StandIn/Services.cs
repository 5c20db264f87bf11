// Stand-in for the Android host (system services and their driver hooks: alarms, jobs, work, location, network, notifications, scanner).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.StandIn
{
    /// <summary>
    /// Context.GetSystemService's managers, and what the console sets or fires on them.
    /// </summary>
    public static partial class SystemServices
    {
        static readonly object Gate = new object();
        static readonly Android.App.AlarmManager alarm = new Android.App.AlarmManager();
        static readonly Android.App.Job.JobScheduler jobs = new Android.App.Job.JobScheduler();
        static readonly Android.Locations.LocationManager location = new Android.Locations.LocationManager();
        static readonly Android.Net.ConnectivityManager connectivity = new Android.Net.ConnectivityManager();
        static readonly Android.Telephony.TelephonyManager telephony = new Android.Telephony.TelephonyManager();
        static readonly Android.App.NotificationManager notifications = new Android.App.NotificationManager();
        static readonly Android.App.DownloadManager downloads = new Android.App.DownloadManager();
        static Android.Views.InputMethods.InputMethodManager inputMethod;
        static Android.Locations.Location lastLocation;
        static TaskCompletionSource<ZXing.Result> scan;

        /// <summary>The notifications shown, one line each ("title: text"), oldest first.</summary>
        public static List<string> Notifications { get; } = new List<string>();

        /// <summary>The device's location setting (GPS and network providers, high accuracy); on at start.</summary>
        public static bool LocationEnabled { get; private set; } = true;

        /// <summary>The connection: "wifi", "mobile" or "off"; wifi at start.</summary>
        public static string NetworkKind { get; private set; } = "wifi";

        /// <summary>The last fix while the location setting is on (null before the first `gps` or while off).</summary>
        public static Android.Locations.Location LastLocation
        {
            get
            {
                lock (Gate)
                {
                    return LocationEnabled ? lastLocation : null;
                }
            }
        }

        /// <summary>A barcode scan (ZXing.Mobile.MobileBarcodeScanner.Scan) waits for the console's answer.</summary>
        public static bool PendingScan
        {
            get
            {
                lock (Gate)
                {
                    return scan != null;
                }
            }
        }

        public static Java.Lang.Object Get(Android.Content.Context context, string name)
        {
            switch (name)
            {
                case "alarm":
                    return alarm;
                case "jobscheduler":
                    return jobs;
                case "location":
                    return location;
                case "connectivity":
                    return connectivity;
                case "phone":
                    return telephony;
                case "notification":
                    return notifications;
                case "download":
                    return downloads;
                case "input_method":
                    lock (Gate)
                    {
                        return inputMethod ??= new Android.Views.InputMethods.InputMethodManager();
                    }
                case "clipboard":
                    return Android.Content.ClipboardManager.Instance;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fires every pending alarm, runs every scheduled job (whose network constraint holds) and every enqueued work,
        /// on the UI thread; returns how many. Alarms set while firing wait for the next call.
        /// </summary>
        public static int FirePending()
        {
            return Phone.Run(() => Android.App.AlarmManager.FireAll() + Android.App.Job.JobScheduler.RunAll() + AndroidX.Work.WorkManager.RunAll());
        }

        /// <summary>The device's position (console `gps LAT LON`): the new last fix, delivered to active listeners and callbacks while location is on.</summary>
        public static void SetLocation(double lat, double lon)
        {
            var fix = new Android.Locations.Location(Android.Locations.LocationManager.GpsProvider)
            {
                Latitude = lat,
                Longitude = lon,
                Accuracy = 5f,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            lock (Gate)
            {
                lastLocation = fix;
            }
            if (LocationEnabled)
            {
                Phone.Run(() => Deliver(fix));
            }
        }

        /// <summary>The device's location setting (console `location on|off`); listeners hear the providers change.</summary>
        public static void SetLocationEnabled(bool on)
        {
            lock (Gate)
            {
                if (LocationEnabled == on)
                {
                    return;
                }
                LocationEnabled = on;
            }
            // Settings.Secure: high accuracy (3) with both providers when on, off (0) with none when off.
            lock (Android.Provider.Settings.StandInValues)
            {
                Android.Provider.Settings.StandInValues["location_mode"] = on ? "3" : "0";
                Android.Provider.Settings.StandInValues["location_providers_allowed"] = on ? "gps,network" : string.Empty;
            }
            Phone.Run(() =>
            {
                foreach (Android.Locations.ILocationListener listener in Snapshot(Android.Locations.LocationManager.Listeners))
                {
                    if (on)
                    {
                        listener.OnProviderEnabled(Android.Locations.LocationManager.GpsProvider);
                    }
                    else
                    {
                        listener.OnProviderDisabled(Android.Locations.LocationManager.GpsProvider);
                    }
                }
                var availability = new Android.Gms.Location.LocationAvailability(on && lastLocation != null);
                foreach (Android.Gms.Location.LocationCallback callback in Snapshot(Android.Gms.Location.FusedLocationProviderClient.Callbacks))
                {
                    callback.OnLocationAvailability(availability);
                }
            });
        }

        /// <summary>The connection (console `network wifi|mobile|off`): broadcasts CONNECTIVITY_CHANGE; pending downloads start once connected.</summary>
        public static void SetNetwork(string kind)
        {
            if (kind != "wifi" && kind != "mobile" && kind != "off")
            {
                throw new ArgumentException("network is wifi, mobile or off", nameof(kind));
            }
            lock (Gate)
            {
                NetworkKind = kind;
            }
            Phone.Run(() =>
            {
                var change = new Android.Content.Intent(Android.Net.ConnectivityManager.ConnectivityAction);
                change.PutExtra(Android.Net.ConnectivityManager.ExtraNoConnectivity, kind == "off");
                Phone.Context?.SendBroadcast(change);
            });
            if (kind != "off")
            {
                Android.App.DownloadManager.ResumePending();
            }
        }

        /// <summary>Answers the pending barcode scan with its text (null: the user cancelled).</summary>
        public static void AnswerScan(string text)
        {
            TaskCompletionSource<ZXing.Result> pending;
            lock (Gate)
            {
                pending = scan;
                scan = null;
            }
            pending?.TrySetResult(text == null ? null : new ZXing.Result(text));
        }

        internal static Task<ZXing.Result> StartScan()
        {
            lock (Gate)
            {
                scan?.TrySetResult(null);
                scan = new TaskCompletionSource<ZXing.Result>(TaskCreationOptions.RunContinuationsAsynchronously);
                return scan.Task;
            }
        }

        static void Deliver(Android.Locations.Location fix)
        {
            foreach (Android.Locations.ILocationListener listener in Snapshot(Android.Locations.LocationManager.Listeners))
            {
                listener.OnLocationChanged(fix);
            }
            foreach (Android.Gms.Location.LocationCallback callback in Snapshot(Android.Gms.Location.FusedLocationProviderClient.Callbacks))
            {
                callback.OnLocationResult(Android.Gms.Location.LocationResult.Create(new List<Android.Locations.Location> { fix }));
            }
        }

        static List<T> Snapshot<T>(List<T> list)
        {
            lock (list)
            {
                return new List<T>(list);
            }
        }
    }
}
