using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using JavaSystem = Java.Lang.JavaSystem;
using Object = Java.Lang.Object;
using Math = System.Math;
using SiProven.Droid.FrameWork;
using System.Linq;
using SiProven.Droid.Position;
using System.Threading.Tasks;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork.Helpers;
using SiProVen.Shared.Application;
using SiProVenTypes = SiProVen.Shared.Entities;

namespace SiProven.Droid.Job
{
    /// <summary>
    /// Periodic job that records a monitoring sample every five minutes; the five-minute alarm
    /// below also records samples.
    /// </summary>
    [Service(Name = "siproven.droid.job.MonitorJob",
         Permission = "android.permission.BIND_JOB_SERVICE")]
    public class MonitorJob : Android.App.Job.JobService
    {
        public const string Tag = "GKMonitor";
        public const int MonitorAlarmId = 3456;

		public override bool OnStartJob(JobParameters @params)
		{
            Tick(this, SiProVenTypes.Monitor.Type.Monitoreo, SiProVen.Position,true);
            // Tick runs on its own, so the job's work is done: false tells the scheduler so.
            return false;
		}

        public override bool OnStopJob(JobParameters @params)
		{
			return true;
		}

		public static bool IsScheduled
        {
            get
            {
                // Scheduled is inferred from the stored monitor timestamp key, not by querying the
                // scheduler.
                return AppPreferences.Instance.Preferences.Contains("_LasMonitorTimeStamp");
            }
        }

        public static void Schedule(Context context)
        {
            var jobInfo = context.CreateJobBuilderUsingJobId<MonitorJob>(JobUtil.Monitor)
                    .SetPeriodic((long)TimeSpan.FromMinutes(5).TotalMilliseconds)
                    .Build();
            (context.GetSystemService("jobscheduler").JavaCast<JobScheduler>()).Schedule(jobInfo);
        }

        /// <summary>
        /// Arms a single exact alarm, now or five minutes ahead; the receiver re-arms it, making a
        /// repeating chain. An alarm clock is used from API 21 onward so it fires in doze.
        /// </summary>
        public static void StartNow(bool now = default, bool insertMonitoring = false)
        {
            var alarm = SiProVen.Current.ApplicationContext.GetSystemService("alarm") as AlarmManager;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                alarm.SetAlarmClock(new AlarmManager.AlarmClockInfo(now ? JavaSystem.CurrentTimeMillis() :
                    JavaSystem.CurrentTimeMillis() + (long)TimeSpan.FromMinutes(5).TotalMilliseconds, MonitoringIntent), MonitoringIntent);
            }
            else
            {
                alarm.SetWindow(AlarmType.RtcWakeup, now ? JavaSystem.CurrentTimeMillis() :
                    JavaSystem.CurrentTimeMillis() + (long)TimeSpan.FromMinutes(5).TotalMilliseconds, 1, 
                    MonitoringIntent);
            }
            // insertMonitoring also records a sample immediately, apart from the alarm.
            if(insertMonitoring)
            {
                AlarmHelper.MonitorCheckPoint();
                Tick(SiProVen.Current.ApplicationContext, SiProVenTypes.Monitor.Type.Monitoreo, SiProVen.Position,true);
            }
        }

        public static void Stop(bool cancelPending = true)
        {
            var alarm = SiProVen.Current.ApplicationContext.GetSystemService("alarm") as AlarmManager;
            var pending = MonitoringIntent;
            alarm.Cancel(pending);
            // Cancelling the PendingIntent too means the next MonitoringIntent read creates a new
            // one.
            if(cancelPending) pending.Cancel();
        }

        public static PendingIntent MonitoringIntent
        {
            get
            {
                var intent = new Intent(SiProVen.Current.ApplicationContext, typeof(MonitorReceiver));
                // The fixed request code makes every read return the same PendingIntent, so Cancel
                // and re-arming affect one alarm only.
                return PendingIntent.GetBroadcast(SiProVen.Current.ApplicationContext,
                    MonitorAlarmId, intent, PendingIntentFlags.UpdateCurrent);
            }
        }

        /// <summary>
        /// async void: callers cannot await it and exceptions are only logged here. A null position
        /// becomes a dated placeholder with an empty location marked as system-sourced.
        /// </summary>
        public static async void Tick(Context context,
            SiProVenTypes.Monitor.Type type, Position.Position position, bool isMonitor = false)
        {
            if (position == null)
            {
                position = new Position.Position
                {
                    Date = DateTime.Now,
                    Location = Cls_Utils.EmptyLocation(),
                    Indicator = SiProVenTypes.Actividad.DateStatus.System
                };
            }
            try
            {
                var batteryInfo = SiProVen.Current.BatteryInfo;
                var mon = new SiProVenTypes.Monitor
                {
                    bateria = batteryInfo.BatteryLevel.ParseTo<int>(),
                    level = batteryInfo.Level,
                    scale = batteryInfo.Scale,
                    cuadrilla_id = Cls_Login.CuadrillaId,
                    datos_celular = SiProVen.Current.MobileDataEnabled ? 1 : 0,
                    fecha = position.ToSiProVen(),
                    gps = SiProVen.Current.IsLocationEnabled ? 1 : 0,
                    latitude = position.Location.Latitude,
                    longitude = position.Location.Longitude,
                    user_id = Cls_Login.UserId,
                    tipo_red = (int)SiProVen.Current.Network,
                    tipoevento = (int)type,
                    accuracy = (int)position.Location.Accuracy,
                    indicator = (int)position.Indicator,
                    version = SiProVen.Current.VersionName
                };

                // With location services off, coordinates are forced to 0 so no stale fix is
                // stored.
                if (!SiProVen.Current.IsLocationEnabled)
                {
                    mon.latitude = 0;
                    mon.longitude = 0;
                    await Insert(context, mon);
                    return;
                }
                // A 0,0 position is treated as no fix; a fresh location is tried once, and the row
                // is inserted with 0,0 if that also fails.
                if (mon.latitude == 0 && mon.longitude == 0)
                {
                    var p = await Cls_Utils.GetLocationAsync(context);
                    if (p != default && p.Location.Latitude != 0 && p.Location.Longitude != 0)
                    {
                        mon.latitude = p.Location.Latitude;
                        mon.longitude = p.Location.Longitude;
                        await Insert(context, mon);
                        return;
                    }
                    else
                    {
                        await Insert(context, mon);
                    }
                }
                else
                {
                    await Insert(context, mon);
                }
            }
            catch (System.Exception e)
            {
                SiProVen.Log(Tag, "Error al insertar monitor", new object[] { e.Message });
            }
        }

        public static async Task Insert(Context context, SiProVenTypes.Monitor monitor)
        {
            await Repository.Instance.Connection.InsertAsync(monitor);
        }

        /// <summary>
        /// Drops the fractional seconds, e.g. 10:15:30.789 becomes 10:15:30; unparsable text gives
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime TrimMilliseconds(string date)
        {
            try
            {
                DateTime dt = DateTime.Parse(date);
                return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0, dt.Kind);
            }
            catch (System.Exception)
            {
                return DateTime.MinValue;
            }
		}
        
        [BroadcastReceiver(Enabled = true)]
        public class MonitorReceiver : BroadcastReceiver
		{
			public override void OnReceive(Context context, Intent intent)
            {
                AlarmHelper.MonitorCheckPoint();
                MonitorJob.Tick(context,
                   SiProVenTypes.Monitor.Type.Monitoreo, SiProVen.Position, true);
                // Re-arming after each receipt keeps the five-minute chain alive.
                StartNow();//re-check in 5 minutes
            }
		}
    }
}
