using System;
using System.IO;
using SiProven.Droid.Database;

namespace SiProven.Droid.FrameWork.Helpers
{
    /// <summary>
    /// Event log of the background work: each entry goes to the Android log and, with its time,
    /// to siproven.log in the app's private folder.
    /// </summary>
    public sealed class LogHelper
    {
        private static readonly object Sync = new object();

        public static LogHelper Instance { get; } = new LogHelper();

        private LogHelper()
        {
        }

        public void LogWrite(string title, string message)
        {
            SiProVen.Log(title, message);
            try
            {
                lock (Sync)
                {
                    File.AppendAllText(FileAccessHelper.GetLocalFilePath("siproven.log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, title, message, System.Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
