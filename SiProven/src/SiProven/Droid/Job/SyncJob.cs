/*
 * Keeps sync running in two separate ways: a periodic JobScheduler job that requires a network,
 * and a one-shot alarm that SyncReceiver re-arms on each delivery. Both paths start a sync through
 * SiProVen.Current.InitService(true). The "_LastSyncTimeStamp" preference is the shared state:
 * CheckPoint writes it, VerifySync reads it to decide whether the job needs scheduling again, and
 * Remove clears it when the job is stopped.
 */
using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using SiProVen.Shared.Entities;
using System.Linq;

using JavaSystem = Java.Lang.JavaSystem;
using Math = System.Math;
using Object = Java.Lang.Object;

namespace SiProven.Droid.Job
{
    /// <summary>
    /// Periodic sync job every fifteen minutes, which only runs when some network is available.
    /// </summary>
    [Service(Name = "siproven.droid.job.SyncJob",
         Permission = "android.permission.BIND_JOB_SERVICE")]
    public class SyncJob : Android.App.Job.JobService
    {
        /// <summary>
        /// Request code for the alarm's PendingIntent. It is separate from JobUtil.Sync, which
        /// identifies the scheduled job.
        /// </summary>
        public const int SyncAlarmId = 5634;

        public override bool OnStartJob(JobParameters @params)
        {
            // The job stays running until the sync callback records the checkpoint and calls
            // JobFinished without reschedule.
            SiProVen.Current.InitService(true, delegate
            {
                CheckPoint();
                JobFinished(@params, false);
            });
            return true;
        }

        public override bool OnStopJob(JobParameters @params)
        {
            // Returning true asks the scheduler to run the interrupted job again later.
            return true;
        }

        public static void Schedule(Context context)
        {
            // Scheduling with JobUtil.Sync again replaces any pending sync job, so a reschedule
            // does not add a second job.
            var jobInfo = context.CreateJobBuilderUsingJobId<SyncJob>(JobUtil.Sync)
                    .SetRequiredNetworkType(NetworkType.Any)
                    .SetPeriodic((long)TimeSpan.FromMinutes(15).TotalMilliseconds)
                    .Build();
            (context.GetSystemService("jobscheduler").JavaCast<JobScheduler>()).Schedule(jobInfo);
        }

        public static void Stop(Context context)
        {
            (context.GetSystemService("jobscheduler").JavaCast<JobScheduler>()).Cancel(JobUtil.Sync);
            // With the timestamp gone, a later VerifySync reads MinValue and schedules the job
            // again.
            Remove();
        }

        public static void VerifySync(Context context, bool isFromLogin)
        {
            // The login path skips the staleness check entirely.
            if (isFromLogin) return;
            // A missing timestamp reads as DateTime.MinValue, so sync is rescheduled.
            var lastSync = AppPreferences.Instance.Get<DateTime>("_LastSyncTimeStamp");
            if (lastSync == DateTime.MinValue)
            {
                ReSchedule(context);
                return;
            }
            // Example: last checkpoint 10:00:00 and now 10:16:00 gives 960 seconds, which is over
            // 900, so the job is rescheduled. At 10:14:00 it gives 840 seconds, so nothing
            // happens. The int cast drops fractional seconds before the comparison.
            var now = DateTime.Now;

            // More than 900 seconds since the last sync checkpoint means the job is assumed lost
            // and is scheduled again.
            if ((int)now.Subtract(lastSync).TotalSeconds > TimeSpan.FromMinutes(15).TotalSeconds) ReSchedule(context);
        }

        public static void Remove()
        {
            AppPreferences.Instance.Editor.Remove("_LastSyncTimeStamp").Apply();
        }

        public static void ReSchedule(Context context)
        {
            // The checkpoint is written first, so a VerifySync within the next fifteen minutes
            // does not schedule the job again.
            CheckPoint();
            Schedule(context);
        }

        public static void CheckPoint()
        {
            // Stored with the current culture's format; reading it back depends on the same
            // culture.
            AppPreferences.Instance.Editor.PutString("_LastSyncTimeStamp", DateTime.Now.ToString()).Apply();
        }

        /// <summary>
        /// Same one-shot chained alarm pattern as MonitorJob, with a fifteen-minute interval.
        /// </summary>
        public static void StartNow(bool now = default, bool sync = false)
        {
            var alarm = SiProVen.Current.ApplicationContext.GetSystemService("alarm") as AlarmManager;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // The same PendingIntent serves as both the alarm-clock show intent and the
                // operation that fires.
                alarm.SetAlarmClock(new AlarmManager.AlarmClockInfo(now ? JavaSystem.CurrentTimeMillis() :
                    JavaSystem.CurrentTimeMillis() + (long)TimeSpan.FromMinutes(15).TotalMilliseconds, SyncIntent), SyncIntent);
            }
            else
            {
                alarm.SetWindow(AlarmType.RtcWakeup, now ? JavaSystem.CurrentTimeMillis() :
                    JavaSystem.CurrentTimeMillis() + (long)TimeSpan.FromMinutes(15).TotalMilliseconds, 1, 
                    SyncIntent);
            }
            // With sync set, a sync starts immediately, apart from the alarm.
            if (sync)
            {
                AlarmHelper.SyncCheckPoint();
                Tick(SiProVen.Current.ApplicationContext);
            }
        }

        public static void Stop(bool cancelPending = true)
        {
            var alarm = SiProVen.Current.ApplicationContext.GetSystemService("alarm") as AlarmManager;
            var pending = SyncIntent;
            alarm.Cancel(pending);
            // Passing false keeps the PendingIntent valid and only removes the armed alarm.
            if (cancelPending) pending.Cancel();
        }

        public static PendingIntent SyncIntent
        {
            get
            {
                var intent = new Intent(SiProVen.Current.ApplicationContext, typeof(SyncReceiver));
                return PendingIntent.GetBroadcast(SiProVen.Current.ApplicationContext,
                    SyncAlarmId, intent, PendingIntentFlags.UpdateCurrent);
            }
        }

        public static void Tick(Context context)
        {
            LogHelper.Instance.LogWrite("Sincronización", "Evento sincronización");
            // No callback is passed here, so unlike OnStartJob this path does not write
            // "_LastSyncTimeStamp".
            SiProVen.Current.InitService(true);
        }

        [BroadcastReceiver(Enabled = true)]
        private class SyncReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                // Same receiver sequence as MonitorJob.MonitorReceiver: checkpoint, then sync,
                // then re-arm.
                AlarmHelper.SyncCheckPoint();
                Tick(SiProVen.Current.ApplicationContext);
                // Re-arming after each receipt keeps the fifteen-minute chain alive.
                StartNow();//re-check in 15 minutes
            }
        }
    }
}
