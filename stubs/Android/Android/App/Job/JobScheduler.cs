// Stand-in for the Android host (Android.App.Job: JobScheduler, JobInfo, JobService, JobParameters): written from this app's calls.
using System;
using System.Collections.Generic;

namespace Android.App.Job
{
    public enum NetworkType
    {
        None = 0,
        Any = 1,
        Unmetered = 2
    }

    public partial class JobInfo : Java.Lang.Object
    {
        internal JobInfo()
        {
        }

        public int Id { get; internal set; }

        public Android.Content.ComponentName Service { get; internal set; }

        internal Type ServiceType { get; set; }

        public bool IsPeriodic => IntervalMillis > 0;

        public long IntervalMillis { get; internal set; }

        public NetworkType NetworkType { get; internal set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly JobInfo job = new JobInfo();

            public Builder(int jobId, Android.Content.ComponentName jobService)
            {
                job.Id = jobId;
                job.Service = jobService;
                job.ServiceType = jobService?.StandInType;
            }

            /// <summary>
            /// The interval is kept as given, while Android raises a periodic interval under
            /// fifteen minutes to that minimum.
            /// </summary>
            public Builder SetPeriodic(long intervalMillis)
            {
                job.IntervalMillis = intervalMillis;
                return this;
            }

            public Builder SetRequiredNetworkType(NetworkType networkType)
            {
                job.NetworkType = networkType;
                return this;
            }

            public JobInfo Build()
            {
                return new JobInfo
                {
                    Id = job.Id,
                    Service = job.Service,
                    ServiceType = job.ServiceType,
                    IntervalMillis = job.IntervalMillis,
                    NetworkType = job.NetworkType
                };
            }
        }
    }

    public partial class JobParameters : Java.Lang.Object
    {
        internal JobParameters(int jobId)
        {
            JobId = jobId;
        }

        public int JobId { get; }
    }

    /// <summary>
    /// Scheduled jobs wait until the console fires them (Android.StandIn.SystemServices.FirePending); a job that needs
    /// a network waits while the connection is off. Periodic jobs stay scheduled after they run.
    /// </summary>
    public partial class JobScheduler : Java.Lang.Object
    {
        public const int ResultSuccess = 1;

        internal static readonly List<JobInfo> Jobs = new List<JobInfo>();

        public IList<JobInfo> AllPendingJobs
        {
            get
            {
                lock (Jobs)
                {
                    return new List<JobInfo>(Jobs);
                }
            }
        }

        public int Schedule(JobInfo job)
        {
            lock (Jobs)
            {
                Jobs.RemoveAll(j => j.Id == job.Id);
                Jobs.Add(job);
            }
            return ResultSuccess;
        }

        public void Cancel(int jobId)
        {
            lock (Jobs)
            {
                Jobs.RemoveAll(j => j.Id == jobId);
            }
        }

        public void CancelAll()
        {
            lock (Jobs)
            {
                Jobs.Clear();
            }
        }

        /// <summary>Runs every scheduled job whose constraints hold: creates its service and calls OnStartJob on this thread.</summary>
        internal static int RunAll()
        {
            List<JobInfo> due;
            lock (Jobs)
            {
                due = Jobs.FindAll(j => j.NetworkType == NetworkType.None || Android.StandIn.SystemServices.NetworkKind != "off");
                Jobs.RemoveAll(j => due.Contains(j) && !j.IsPeriodic);
            }
            foreach (JobInfo job in due)
            {
                var service = (JobService)Android.StandIn.Phone.Create(job.ServiceType);
                service.OnCreate();
                if (!service.OnStartJob(new JobParameters(job.Id)))
                {
                    service.OnDestroy();
                }
            }
            return due.Count;
        }
    }

    public abstract partial class JobService : Android.App.Service
    {
        public JobService()
        {
        }

        protected JobService(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract bool OnStartJob(JobParameters @params);

        public abstract bool OnStopJob(JobParameters @params);

        /// <summary>
        /// Android's JobService binds to the system's job engine, but this stub always returns null
        /// here.
        /// </summary>
        public override Android.OS.IBinder OnBind(Android.Content.Intent intent)
        {
            return null;
        }

        /// <summary>The job's work is over: the service is destroyed (a reschedule request is ignored; periodic jobs stay scheduled).</summary>
        public void JobFinished(JobParameters @params, bool wantsReschedule)
        {
            Android.StandIn.Phone.Post(OnDestroy);
        }
    }
}
