/*
 * Tracks question file downloads through Android's DownloadManager and mirrors each one as a
 * Descarga row in the local database. A single lazily created instance holds the manager, which is
 * fetched from the system the first time a method needs it. Queue enqueues a download only when no
 * row exists for that file name, and it stores the id the manager returns. Complete and Remove
 * later find the row by that id to mark it finished with its byte count, or to delete it. The
 * Query methods read the manager's record for a stored id, and MoveToGKDirectory relocates a file
 * into the app's download path.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using static Android.App.DownloadManager;

namespace SiProven.Droid.Helper
{
    public class DownloadHelper
    {
        private DownloadHelper() { }

        /// <summary>
        /// Lazy defaults to thread-safe creation, so every caller of Instance shares one object
        /// built on first access.
        /// </summary>
        private static readonly Lazy<DownloadHelper> lazy = new Lazy<DownloadHelper>(() => new DownloadHelper());

        public static DownloadHelper Instance { get { return lazy.Value; } }

        /// <summary>
        /// Stays null until EnsureManager runs; every method here that uses it calls EnsureManager
        /// first.
        /// </summary>
        private DownloadManager mgr = null;

        /// <summary>
        /// Checks the app's download path from FileAccessHelper, not the public Downloads folder
        /// that Queue writes into. A null or empty name returns false without touching the file
        /// system.
        /// </summary>
        public static bool Exists(string filename)
        {
            if (String.IsNullOrEmpty(filename))
            {
                return false;
            }
            return System.IO.File.Exists(FileAccessHelper.GetDownLoadFilePath(filename));
        }

        public async Task Queue(Pregunta pregunta)
        {
            EnsureManager();

            // Any existing row for the file name skips enqueuing, whether that download finished
            // or not. A second Queue for the same name therefore adds nothing until Remove deletes
            // the row.
            if (await DownloadFor(pregunta) == null)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("http://app.example/mobile/getFile?filename=" + pregunta.filename);
                long downloadID = mgr.Enqueue(new Request(uri)
                .SetAllowedNetworkTypes(DownloadNetwork.Wifi | DownloadNetwork.Mobile)
                   .SetAllowedOverRoaming(false)
                   .SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted)
                   .SetTitle(pregunta.filename)
                   .SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, pregunta.filename)
                   );

                // The manager's id becomes the row key that Remove and Complete look up. Size
                // stays 0 and complete stays false until Complete runs.
                await Repository.Instance.Connection.InsertAsync(new global::SiProVen.Shared.Entities.Descarga
                {
                    descarga_id = downloadID,
                    filename = pregunta.filename,
                    size = 0,
                    complete = false
                });
            }
        }

        /// <summary>
        /// Deletes the row whose descarga_id equals id and does nothing when none matches. As an
        /// async void method it cannot be awaited by callers.
        /// </summary>
        public async void Remove(long id)
        {
            var _descarga = await Repository.Instance.Connection.FindAsync<global::SiProVen.Shared.Entities.Descarga>(f => f.descarga_id.Equals(id));
            if (_descarga != null)
            {
                await Repository.Instance.Connection.DeleteAsync(_descarga);
            }
        }

        public async void Complete(long id)
        {
            var _descarga = await Repository.Instance.Connection.FindAsync<global::SiProVen.Shared.Entities.Descarga>(f => f.descarga_id.Equals(id));
            if (_descarga != null)
            {
                // This is the manager's bytes-so-far count, or -1 if the manager has no record of
                // the id. In that case the row is still marked complete, with size -1.
                long downloadSoFar = QueryBytesDownloadedBytes(_descarga);

                _descarga.size = downloadSoFar;
                _descarga.complete = true;


                await Repository.Instance.Connection.UpdateAsync(_descarga);
            }
        }

        private void EnsureManager()
        {
            if (mgr == null)
            {
                mgr = (DownloadManager)SiProVen.Current.GetSystemService(Context.DownloadService);
            }
        }

        /// <summary>
        /// The target keeps the source's file name but sits in the app's download path. Nothing
        /// happens if the source file does not exist.
        /// </summary>
        public void MoveToGKDirectory(string path)
        {
            var file_path = FileAccessHelper.GetDownLoadFilePath(Path.GetFileName(path));

            if (System.IO.File.Exists(path))
            {
                //fixes issue where modern Android won't let you move files using java.io.File.renameTo(java.io.File)
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    FileUtils.Copy(new Java.IO.FileInputStream(path).FD, new Java.IO.FileOutputStream(file_path).FD);
                }
                else
                {
                    Cls_Utils.Copy(path, file_path);
                }

                // The source is deleted after the copy, so the file ends up only at the target.
                System.IO.File.Delete(path);
            }
        }

        /// <summary>
        /// Returns the first row whose file name matches the question's, or null if there is none.
        /// </summary>
        public async Task<global::SiProVen.Shared.Entities.Descarga> DownloadFor(Pregunta pregunta)
        {
            return await Repository.Instance.Connection
                .FindAsync<global::SiProVen.Shared.Entities.Descarga>(f => f.filename.Equals(pregunta.filename));
        }

        public async Task<bool?> IsComplete(global::SiProVen.Shared.Entities.Descarga descarga)
        {
            // The row is looked up again by file name, so the argument only needs to carry a name.
            var _descarga = await Repository.Instance.Connection
                .FindAsync<global::SiProVen.Shared.Entities.Descarga>(f => f.filename.Equals(descarga.filename));

            if (_descarga != null)
            {
                // The result is true only for Successful. A download the manager no longer knows
                // reports Failed, so it gives false, while a missing row gives null.
                return this.QueryDownloadStatus(_descarga) == DownloadStatus.Successful;
            }

            return null;
        }

        public long QueryBytesDownloadedBytes(global::SiProVen.Shared.Entities.Descarga _descarga)
        {
            EnsureManager();

            // Filtering by a single id yields at most one row, so only the first row of the cursor
            // is read.
            ICursor managerCursor = mgr.InvokeQuery(
                 new DownloadManager.Query().SetFilterById(_descarga.descarga_id));

            if (managerCursor != null && managerCursor.MoveToFirst())
            {
                return managerCursor.GetLong(managerCursor.GetColumnIndex(DownloadManager.ColumnBytesDownloadedSoFar));
            }

            return -1;
        }

        public DownloadStatus QueryDownloadStatus(global::SiProVen.Shared.Entities.Descarga _descarga)
        {
            EnsureManager();

            ICursor managerCursor = mgr.InvokeQuery(
                 new DownloadManager.Query().SetFilterById(_descarga.descarga_id));

            if (managerCursor != null && managerCursor.MoveToFirst())
            {
                return (DownloadStatus)managerCursor.GetInt(managerCursor.GetColumnIndex(DownloadManager.ColumnStatus));
            }

            // Failed also covers the case where the manager has no entry for the id.
            return DownloadStatus.Failed;
        }

        public string QueryFilename(global::SiProVen.Shared.Entities.Descarga _descarga)
        {
            EnsureManager();

            ICursor managerCursor = mgr.InvokeQuery(
                 new DownloadManager.Query().SetFilterById(_descarga.descarga_id));

            if (managerCursor != null && managerCursor.MoveToFirst())
            {
                // The local URI column can still be null before the manager assigns a destination.
                // The method then returns null, as it does when no row exists.
                var uriString = managerCursor.GetString(managerCursor.GetColumnIndex(DownloadManager.ColumnLocalUri));

                if (uriString != null)
                {
                    Java.IO.File file = new Java.IO.File(Android.Net.Uri.Parse(uriString).Path);
                    return file.AbsolutePath;
                }
            }

            return null;
        }
    }
}
