// Stand-in for the Android host (AndroidX.Work: WorkManager, work requests, Worker): written from this app's calls.
using System;
using System.Collections.Generic;

namespace AndroidX.Work
{
    public partial interface IOperation : Android.Runtime.IJavaObject
    {
    }

    public partial class WorkerParameters : Java.Lang.Object
    {
        internal WorkerParameters()
        {
        }
    }

    public abstract partial class ListenableWorker : Java.Lang.Object
    {
        readonly Android.Content.Context context;

        protected ListenableWorker(Android.Content.Context context, WorkerParameters workerParams)
        {
            this.context = context;
        }

        protected ListenableWorker(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Content.Context ApplicationContext => context?.ApplicationContext ?? context;

        public partial class Result : Java.Lang.Object
        {
            readonly string name;

            Result(string name)
            {
                this.name = name;
            }

            public static Result InvokeSuccess()
            {
                return new Result("SUCCESS");
            }

            public static Result InvokeFailure()
            {
                return new Result("FAILURE");
            }

            public static Result InvokeRetry()
            {
                return new Result("RETRY");
            }

            public override string ToString()
            {
                return name;
            }
        }
    }

    public abstract partial class Worker : ListenableWorker
    {
        protected Worker(Android.Content.Context context, WorkerParameters workerParams) : base(context, workerParams)
        {
        }

        protected Worker(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract Result DoWork();
    }

    public abstract partial class WorkRequest : Java.Lang.Object
    {
        internal Type WorkerType;
        internal readonly List<string> Tags = new List<string>();
        internal WorkInfo Info = new WorkInfo();

        internal abstract bool IsPeriodic { get; }
    }

    public partial class OneTimeWorkRequest : WorkRequest
    {
        internal override bool IsPeriodic => false;

        public partial class Builder : Java.Lang.Object
        {
            readonly OneTimeWorkRequest request = new OneTimeWorkRequest();

            public Builder(Type workerClass)
            {
                request.WorkerType = workerClass;
                request.Tags.Add(workerClass.FullName);
            }

            public Builder AddTag(string tag)
            {
                request.Tags.Add(tag);
                return this;
            }

            public OneTimeWorkRequest Build()
            {
                return request;
            }
        }
    }

    public partial class PeriodicWorkRequest : WorkRequest
    {
        internal override bool IsPeriodic => true;

        public partial class Builder : Java.Lang.Object
        {
            readonly PeriodicWorkRequest request = new PeriodicWorkRequest();

            /// <summary>
            /// The interval and its unit are ignored here, unlike WorkManager, which runs the work
            /// on that schedule.
            /// </summary>
            public Builder(Type workerClass, long repeatInterval, Java.Util.Concurrent.TimeUnit repeatIntervalTimeUnit)
            {
                request.WorkerType = workerClass;
                request.Tags.Add(workerClass.FullName);
            }

            public Builder AddTag(string tag)
            {
                request.Tags.Add(tag);
                return this;
            }

            public PeriodicWorkRequest Build()
            {
                return request;
            }
        }
    }

    public partial class ExistingPeriodicWorkPolicy : Java.Lang.Enum
    {
        ExistingPeriodicWorkPolicy(string name) : base(name)
        {
        }

        public static ExistingPeriodicWorkPolicy Keep { get; } = new ExistingPeriodicWorkPolicy("KEEP");

        public static ExistingPeriodicWorkPolicy Replace { get; } = new ExistingPeriodicWorkPolicy("REPLACE");
    }

    public partial class WorkInfo : Java.Lang.Object
    {
        internal State Current = State.Enqueued;

        public State GetState()
        {
            return Current;
        }

        public partial class State : Java.Lang.Enum
        {
            State(string name) : base(name)
            {
            }

            public static State Enqueued { get; } = new State("ENQUEUED");

            public static State Running { get; } = new State("RUNNING");

            public static State Succeeded { get; } = new State("SUCCEEDED");

            public static State Failed { get; } = new State("FAILED");

            public static State Cancelled { get; } = new State("CANCELLED");

            public bool IsFinished => this != Enqueued && this != Running;
        }
    }

    /// <summary>
    /// Enqueued work waits until the console fires it (Android.StandIn.SystemServices.FirePending): DoWork runs on the
    /// calling thread; periodic work stays enqueued. As on Android, every request is tagged with its worker's class name.
    /// </summary>
    public partial class WorkManager : Java.Lang.Object
    {
        sealed class Operation : Java.Lang.Object, IOperation
        {
        }

        /// <summary>The value of GetWorkInfosForUniqueWorkLiveData: the list is read through the Instance property.</summary>
        sealed class WorkInfoList : Java.Lang.Object
        {
            public List<WorkInfo> Instance { get; } = new List<WorkInfo>();
        }

        static readonly List<WorkRequest> Work = new List<WorkRequest>();
        static readonly Dictionary<string, WorkRequest> Unique = new Dictionary<string, WorkRequest>();

        public static WorkManager Instance { get; } = new WorkManager();

        public IOperation Enqueue(WorkRequest work)
        {
            lock (Work)
            {
                Work.Add(work);
            }
            return new Operation();
        }

        public IOperation EnqueueUniquePeriodicWork(string uniqueWorkName, ExistingPeriodicWorkPolicy existingPeriodicWorkPolicy, PeriodicWorkRequest periodicWork)
        {
            lock (Work)
            {
                if (Unique.TryGetValue(uniqueWorkName, out WorkRequest existing) && !existing.Info.Current.IsFinished)
                {
                    if (existingPeriodicWorkPolicy == ExistingPeriodicWorkPolicy.Keep)
                    {
                        return new Operation();
                    }
                    Cancel(existing);
                }
                Unique[uniqueWorkName] = periodicWork;
                Work.Add(periodicWork);
            }
            return new Operation();
        }

        public IOperation CancelAllWorkByTag(string tag)
        {
            lock (Work)
            {
                foreach (WorkRequest work in Work.FindAll(w => w.Tags.Contains(tag)))
                {
                    Cancel(work);
                }
            }
            return new Operation();
        }

        public IOperation CancelUniqueWork(string uniqueWorkName)
        {
            lock (Work)
            {
                if (Unique.TryGetValue(uniqueWorkName, out WorkRequest work))
                {
                    Cancel(work);
                }
            }
            return new Operation();
        }

        public AndroidX.Lifecycle.LiveData GetWorkInfosForUniqueWorkLiveData(string uniqueWorkName)
        {
            // An unknown name leaves the value null here, where WorkManager gives an empty list.
            // Requests enqueued later under the name do not show up in it.
            WorkInfoList value = null;
            lock (Work)
            {
                if (Unique.TryGetValue(uniqueWorkName, out WorkRequest work))
                {
                    value = new WorkInfoList();
                    value.Instance.Add(work.Info);
                }
            }
            return new AndroidX.Lifecycle.LiveData { Value = value };
        }

        static void Cancel(WorkRequest work)
        {
            work.Info.Current = WorkInfo.State.Cancelled;
            Work.Remove(work);
        }

        /// <summary>Runs every enqueued request once; returns how many ran.</summary>
        internal static int RunAll()
        {
            List<WorkRequest> due;
            lock (Work)
            {
                due = new List<WorkRequest>(Work);
                Work.RemoveAll(w => !w.IsPeriodic);
            }
            foreach (WorkRequest work in due)
            {
                var worker = (Worker)Activator.CreateInstance(work.WorkerType, Android.StandIn.Phone.Application, new WorkerParameters());
                work.Info.Current = WorkInfo.State.Running;
                ListenableWorker.Result result = worker.DoWork();
                if (work.IsPeriodic)
                {
                    if (work.Info.Current == WorkInfo.State.Running)
                    {
                        work.Info.Current = WorkInfo.State.Enqueued;
                    }
                }
                else
                {
                    // Any result but success, retry included, marks one-time work failed here;
                    // WorkManager enqueues retried work again.
                    work.Info.Current = result?.ToString() == "SUCCESS" ? WorkInfo.State.Succeeded : WorkInfo.State.Failed;
                }
            }
            return due.Count;
        }
    }
}
