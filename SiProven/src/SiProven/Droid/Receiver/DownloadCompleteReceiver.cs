/*
 * Handles a DownloadManager completion broadcast. It looks up the finished download's filename and
 * status through DownloadHelper and, only when the download succeeded, marks it complete and moves
 * the file to the GK directory.
 */
using Android.Content;
using SiProven.Droid.Helper;
using Android.App;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Receiver
{
    public class DownloadCompleteReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var downloadID = intent.GetLongExtra(DownloadManager.ExtraDownloadId, -1);

            // -1 is the default returned when the intent carries no download ID, so such
            // broadcasts are ignored.
            if (downloadID != -1)
            {
                var filename = DownloadHelper.Instance.QueryFilename(new Descarga() { descarga_id = downloadID });
                var status = DownloadHelper.Instance.QueryDownloadStatus(new Descarga() { descarga_id = downloadID });

                if (status == DownloadStatus.Successful)
                {
                    DownloadHelper.Instance.Complete(downloadID);
                    DownloadHelper.Instance.MoveToGKDirectory(
                        filename
                    );
                }
            }
        }
    }
}
