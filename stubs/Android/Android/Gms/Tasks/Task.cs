// Stand-in for the Android host (Android.Gms.Tasks.Task, IOnCompleteListener): written from this app's calls.
namespace Android.Gms.Tasks
{
    public partial interface IOnCompleteListener : Android.Runtime.IJavaObject
    {
        void OnComplete(Task task);
    }

    /// <summary>
    /// An already finished Play Services task; listeners are called on the UI thread.
    /// </summary>
    public partial class Task : Java.Lang.Object
    {
        internal Task(Java.Lang.Object result, System.Exception exception = null)
        {
            Result = result;
            Exception = exception;
        }

        public bool IsComplete => true;

        public bool IsSuccessful => Exception == null;

        public bool IsCanceled => false;

        public Java.Lang.Object Result { get; }

        public System.Exception Exception { get; }

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            Android.StandIn.Phone.Post(() => listener.OnComplete(this));
            return this;
        }
    }
}
