using SiProven.Droid.FrameWork;

namespace SiProven.Droid.Interface
{
    /// <summary>
    /// Receives the outcome of BitmapWorkerTask2 (the photo resized in place).
    /// </summary>
    public interface IChoosable
    {
        void OnImage(BitmapWorkerTaskResult result);
    }
}
