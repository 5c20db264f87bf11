namespace SiProVen.Shared.Status
{
    /// <summary>Outcome of one synchronisation stage.</summary>
    public class SyncResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Uses the fixed message "Correcto".
        /// </summary>
        public static SyncResult Success()
        {
            return Success("Correcto");
        }

        public static SyncResult Success(string message)
        {
            return new SyncResult { IsSuccess = true, Message = message };
        }

        public static SyncResult Error(string message)
        {
            return new SyncResult { IsSuccess = false, Message = message };
        }

        /// <summary>
        /// string.Format throws FormatException when the format refers to more arguments than are
        /// given. A one-string call binds to Error(string), so its braces are kept as they are.
        /// </summary>
        public static SyncResult Error(string format, params object[] args)
        {
            return Error(string.Format(format, args));
        }
    }

    /// <summary>Stages of an upload; a stage that did not run is null.</summary>
    public class UploadStatus
    {
        public SyncResult General { get; set; }
        public SyncResult Items { get; set; }
        public SyncResult CheckIns { get; set; }
        public SyncResult CheckOut { get; set; }
        public SyncResult ProcesosActividad { get; set; }
        public SyncResult Monitor { get; set; }
        public SyncResult Photos { get; set; }
    }

    /// <summary>Stages of a download.</summary>
    public class DownloadGeneralStatus
    {
        public SyncResult InfoCatalogos { get; set; }
        public SyncResult InfoProcesos { get; set; }
        public SyncResult InfoActividades { get; set; }
    }

    /// <summary>Everything one synchronisation run did.</summary>
    public class SynchronizationStatus
    {
        /// <summary>
        /// ForceSync has the same shape as Upload.
        /// </summary>
        public DownloadGeneralStatus Download { get; set; }
        public UploadStatus Upload { get; set; }
        public UploadStatus ForceSync { get; set; }
        public SyncResult User { get; set; }
    }
}
