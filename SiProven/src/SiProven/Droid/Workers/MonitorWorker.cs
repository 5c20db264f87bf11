/*
 * A WorkManager worker that, each time it runs, records a monitoring tick with MonitorJob.Tick,
 * passing SiProVen.Position, and then returns success. Start enqueues it as unique periodic work
 * named by Tag, asking for a five-minute interval. It does this only when a status check does not
 * find that work already running or enqueued.
 */
using Android.Content;
using Android.Util;
using AndroidX.Work;
using Java.Util.Concurrent;
using SiProven.Droid.Job;
using SiProVen.Shared.Entities;
using System;
using System.Collections.Generic;

namespace SiProven.Droid.Workers
{
    public class MonitorWorker : Worker
    {
        /// <summary>
        /// Used both as the unique work name and as the log tag.
        /// </summary>
        public const string Tag = "GKMonitorTag";
        public MonitorWorker(Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }        

        public override ListenableWorker.Result DoWork()
        {
            MonitorJob.Tick(ApplicationContext, Monitor.Type.Monitoreo, SiProVen.Position, false);          
            Log.Debug(Tag, "Se inserta localización");
            return Result.InvokeSuccess();
        }

        public static void Start()
        {
            if (!IsWorkScheduled(Tag))
            {
                ScheduleWork(Tag);
            }
        }

        public static void StopAll()
        {
            WorkManager.Instance.CancelAllWorkByTag(Tag);
        }


        public static void ScheduleWork(string tag)
        {
            // Five minutes is given as 300 seconds.
            var monitorWork = new PeriodicWorkRequest.Builder(typeof(MonitorWorker), (long)TimeSpan.FromMinutes(5).TotalSeconds, TimeUnit.Seconds)
                      .Build();

            // The Keep policy leaves any existing periodic work of the same name in place and
            // drops this new request.
            WorkManager.Instance.EnqueueUniquePeriodicWork(tag, ExistingPeriodicWorkPolicy.Keep, monitorWork);
        }

        static bool IsWorkScheduled(string tag)
        {
            var status = WorkManager.Instance.GetWorkInfosForUniqueWorkLiveData(tag);
            // The LiveData value may not be filled yet while nothing observes it. In that case the
            // work counts as not scheduled and ScheduleWork runs, where Keep still prevents a
            // second copy.
            if (status.Value == null)
                return false;

            var statusValue = status.Value;
            // Reads the list through an Instance property looked up by reflection on the value's
            // runtime type.
            var lstStatus = statusValue.GetType().GetProperty("Instance").GetValue(statusValue) as List<WorkInfo>;
            bool running = false;
            foreach (WorkInfo workInfo in lstStatus)
            {
                // True if any entry is Running or Enqueued.
                running |= workInfo.GetState() == WorkInfo.State.Running | workInfo.GetState() == WorkInfo.State.Enqueued;
            }
            return running;
        }
    }
}
