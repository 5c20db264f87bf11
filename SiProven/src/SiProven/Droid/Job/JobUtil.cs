using Android.App.Job;
using Android.Content;
using Android.OS;

namespace SiProven.Droid.Job
{
    public static class JobUtil
    {
		/// <summary>
		/// Job ids must stay distinct; scheduling another job with the same id replaces the pending
		/// one.
		/// </summary>
		public const int Monitor = 823;
		public const int Sync = 824;

		public static JobInfo.Builder CreateJobBuilderUsingJobId<T>(
			this Context context, int jobId) where T : Android.App.Job.JobService
		{
			return new JobInfo.Builder(jobId,
							  new ComponentName(context, Java.Lang.Class.FromType(typeof(T))));
		}

		/// <summary>
		/// Reports whether a job with this id is still pending in the scheduler.
		/// </summary>
		public static bool IsJobServiceOn(Context context, int jobId)
		{
			var scheduler = context.GetSystemService("jobscheduler") as JobScheduler;
			foreach (var job in scheduler.AllPendingJobs)
			{
				if (job.Id == jobId)
				{
					return true;
				}
			}
			return false;
		}
	}
}
