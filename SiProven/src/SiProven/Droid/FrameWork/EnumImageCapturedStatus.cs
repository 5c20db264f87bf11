namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Outcome of processing a captured picture.
    /// </summary>
    public enum EnumImageCapturedStatus
    {
        Success,
        Error
    }
}
