/*
 * Downloads and opens the files attached to an activity, showing them in a list dialog.
 * ShowFilesOf loads the active Archivo rows for the activity from the local database. Picking a
 * row opens the local copy when it already exists, or downloads it first through DownLoad. The
 * open status and date are then written back to the database.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using SiProven.Droid.Database;
using SiProven.Droid.Adapter;
using SiProVen.Shared.Application;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Extensions;
using System.IO;
using System.Threading.Tasks;
using SiProVen.Shared.WebServices;
using SiProven.Droid.Base;
using Android.Graphics;

namespace SiProven.Droid.FrameWork
{
	public class FileHelper
	{
		/// <summary>
		/// Any exception from the delete is ignored, so a missing or locked file is not reported.
		/// </summary>
		public static void Delete(string pFile)
		{
			try
			{
				File.Delete(pFile);
			}
			catch (Exception) { }
		}

		public static async Task<string> DownLoad(BaseActivity pContext, string pFile)
		{

			var progressLoader = Cls_Utils.DownloadProgressDialog(pContext, Resource.String.loader_edit, false);
			progressLoader.Show();
			var progress = new Progress<DownloadBytesProgress>();
			progress.ProgressChanged += (send, args) =>
			{
				// PercentComplete is scaled by 100 for the dialog, so 0.42 shows as 42.
				progressLoader.Progress = (int)(100 * args.PercentComplete);
			};
			try
			{
				// Any download failure returns null instead of throwing, and the dialog is
				// dismissed either way.
				return await Cls_ServiceRequest.Instance.Download(pFile, progress);
			}
			catch
			{ return null; }
			finally
			{ progressLoader.Dismiss(); }
		}

		public async static void ShowFilesOf(BaseActivity context, int activity_id)
		{

			context.ShowLoader(Resource.String.loader_edit);

			var files = await Repository.Instance.Connection.Table<Archivo>().Where(v => v.actividad_id == activity_id && v.status == Archivo.ACTIVE).ToListAsync();

			if (files.Count > 0)
			{
				AlertDialog.Builder builder = new AlertDialog.Builder(context);

				builder.SetIcon(Cls_Utils.GetDrawable(context, Resource.Drawable.folder_icon, Resource.Color.colorPrimary)).SetTitle(Resource.String.alert_files)
							.SetCancelable(true).
							 SetAdapter(new ArchivosAdapter(context, files), async (object sender, DialogClickEventArgs e) =>
							 {
								 string newFile = string.Empty;
								 var itemSelected = files[e.Which];

								 try
								 {
									 var path = FileAccessHelper.GetDownLoadFilePath(itemSelected.filename);
									 var opened = false;

									 if (!File.Exists(path))
									 {
										 // A null result means the download failed, which sets the
										 // NetworkError status.
										 newFile = await FileHelper.DownLoad(context, itemSelected.filename);
										 if (newFile != null)
										 {
											 itemSelected.localfilename = newFile;
											 opened = Cls_Utils.OpenFile(context, newFile);
											 await Repository.Instance.Connection.UpdateAsync(itemSelected);
											 itemSelected.opened_status = opened ? Archivo.Status.OpenedCorrect : Archivo.Status.OpenedIncorrrect;
											 itemSelected.opened_date = opened ? DateTime.Now.ToStandardFormat() : null;
										 }
										 else
										 {
											 itemSelected.opened_status = Archivo.Status.NetworkError;
										 }
									 }
									 else
									 {
										 newFile = FileAccessHelper.GetDownLoadFilePath(itemSelected.filename);
										 opened = Cls_Utils.OpenFile(context, newFile);
										 itemSelected.opened_status = opened ? Archivo.Status.OpenedCorrect : Archivo.Status.OpenedIncorrrect;
										 // For a file already on disk, the open date is filled in
										 // only when it is empty, so the first recorded open date
										 // is kept.
										 if (string.IsNullOrEmpty(itemSelected.opened_date))
										 {
											 itemSelected.opened_date = opened ? DateTime.Now.ToStandardFormat() : null;
										 }
									 }

									 await Repository.Instance.Connection.UpdateAsync(itemSelected);

								 }
								 catch (Exception ex)
								 {
									 // An error message containing "500" shows error_file; any
									 // other error shows results_not_is_issue.
									 Cls_Utils.Toast(context, ex.Message.Contains("500") ? Resource.String.error_file : Resource.String.results_not_is_issue, ToastLength.Long);
								 }
							 }).
							 SetPositiveButton(Resource.String.button_close, (a, b) => { });

				var alert = builder.Create();

				var listView = alert.ListView;
				listView.Divider = new ColorDrawable(Color.LightGray);
				listView.DividerHeight = 1;
				alert.Show();
			}
			else
			{
				Cls_Utils.SimpleAlert(context, Resource.String.alert_files, Resource.String.alert_not_exist_file, false, null, true);
			}

			// Runs as soon as the dialog is shown, not after a file is chosen; the download uses
			// its own progress dialog.
			context.HideLoader();

		}
	}
}
