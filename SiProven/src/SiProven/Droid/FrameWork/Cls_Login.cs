/*
 * Handles user sign-in and sign-out for the Android app and keeps the signed-in user's details in
 * the shared app preferences. PerformLogin reads and validates the two text fields. It sends the
 * credentials, device details and app version to the login service. On a Data result it stores the
 * returned user through UpdateUserInfo, starts the background jobs and reports through OnSuccess.
 * LogOut clears the same keys and stops the jobs, and the static properties read the keys back, so
 * they show whatever UpdateUserInfo or DeleteUserInfo last wrote.
 */
using System;
using System.Threading.Tasks;
using SiProven.Droid;
using SiProVen.Shared.Application;
using SiProVen.Shared.WebServices;
using SiProven.Droid.Base;
using SiProVen.Shared.Entities;
using Android.Widget;
using SiProven.Droid.Job;
using Android.Content;
using SiProVen.Shared.Requests;
using System.Threading;
using SiProven.Droid.FrameWork.Helpers;

namespace SiProven.Droid.FrameWork
{
	public class Cls_Login : Auth
    {
        Base.Base Context;

		public Cls_Login(Base.Base context)
		{
			Context = context;
        }

		public async Task PerformLogin(EditText txtUsername, EditText txtPassword, CancellationTokenSource cts)
        {
            var username = txtUsername.EditableText.ToString().Trim();
            var password = txtPassword.EditableText.ToString().Trim();
            // Computed before validation: 1 when AccesosHelper has no stored access for this
            // username, 0 otherwise, sent to the server as the string "1" or "0".
            int firstAccess = await AccesosHelper.GetAccess(username) is null ? 1 : 0;

			if (ValidateLogin(txtUsername, txtPassword, username, password))
            {
				// The loader is hidden in the finally block, so it closes on success, on an error
				// status and on an exception alike.
				Context.ShowLoader(Resource.String.message_loader_verify_credentials);

				try
				{
                    var request = new Cls_LoginRequest
                    {
                        username = username,
                        password = password,
                        first_access = firstAccess.ToString(),
						imei = Helper.IMEIHelper.IMEI,
						brand = Android.OS.Build.Brand,
						device = Android.OS.Build.Device,
						id = Android.OS.Build.Id,
						model = Android.OS.Build.Model,
						product = Android.OS.Build.Product,
						sdk = Android.OS.Build.VERSION.SdkInt.ToString(),
						release = Android.OS.Build.VERSION.Release,
						version = Current.VersionName,
						code = Current.VersionCode.ToString()
                    };

                    var response = await Cls_ServiceRequest.Instance.Login(request, cts);

					// Only Data and Error codes are handled; any other status code ends without
					// calling OnSuccess or OnError.
					if (response.Status.Code == ResultStatus.ResultCode.Data)
                    {
						var loggedUser = response.Result;
						UpdateUserInfo(username, loggedUser);
                    	AccesosHelper.UpdateLastAccessIfNeeded(loggedUser);
					
						// The sync job starts only when a day has been initialized; LogOut makes
						// the same check before stopping it.
						if (Current.IsDayInitialized() != null)
						{
							SyncJob.StartNow(true);
						}

						MonitorJob.StartNow(true);
						AppPreferences.Instance.ActivateUser();
						OnSuccess(Context.GetString(Resource.String.message_login_success), loggedUser);
					}
                    else if (response.Status.Code == ResultStatus.ResultCode.Error)
					{
						OnError(response.Status.Description); 
					}

				}
				catch (Exception error)
				{
                    OnError(error.Message);
				}
				finally
				{
					Context.HideLoader();
				}

			}
		}

		/// <summary>
		/// Writes the user fields under the keys the static properties read. By default the old
		/// keys are removed first, so nothing from a previous user survives. _DebugMode is true
		/// only when debug equals 1. Apply updates the in-memory values at once and writes to disk
		/// in the background.
		/// </summary>
		public static void UpdateUserInfo(string username, User loggedUser, bool deletePreviousInfo = true)
		{
            if (deletePreviousInfo)
            {
				DeleteUserInfo();
			}

			var preferences = AppPreferences.Instance;

			preferences.Editor
						   .PutBoolean("_IsLogged", true)
						   .PutString("_UserRealName", loggedUser.user_real_name)
						   .PutInt("_UserId", loggedUser.user_id)
						   .PutInt("_CuadrillaId", loggedUser.cuadrilla_id)
						   .PutBoolean("_IsSupervisor", loggedUser.IsSupervisor)
						   .PutBoolean("_DebugMode", loggedUser.debug == 1)
						   .PutString("_Username", username)
                           .PutString("_IMEI", loggedUser.imei)
						   .Apply();
		}

		public static void DeleteUserInfo()
		{
			AppPreferences.Instance.Editor
						   .Remove("_IsLogged")
						   .Remove("_UserRealName")
						   .Remove("_UserId")
						   .Remove("_CuadrillaId")
						   .Remove("_IsSupervisor")
						   .Remove("_DebugMode")
						   .Remove("_Username")
						   .Remove("_IMEI")
						   .Apply();
		}

		/// <summary>
		/// Checks both fields so each empty one gets its own error. Focus goes to the username
		/// field when it is blank, otherwise to the password field; a blank username and a blank
		/// password mark both fields and focus the username. Returns true only when both hold
		/// non-whitespace text.
		/// </summary>
		public bool ValidateLogin(EditText txtUsername, EditText txtPassword, string username, string password)
		{
			var valid = false;

			if (!string.IsNullOrWhiteSpace(username))
			{
				valid = true;
			}
			else
			{
				txtUsername.Error = Context.GetString(Resource.String.login_required_user);
				txtUsername.RequestFocus();
				valid = false;
			}

			if (!string.IsNullOrWhiteSpace(password))
			{
				valid = valid ? true : false;
			}
			else
			{
				txtPassword.Error = Context.GetString(Resource.String.login_required_pass);
				if (!valid)
				{
					txtUsername.RequestFocus();
				}
				else
				{
					txtPassword.RequestFocus();
				}

				valid = false;
			}

			return valid;
		}

		/// <summary>
		/// Stops the sync job only when a day is initialized and stops location updates only when
		/// the context is a BaseActivity; the optional completionHandler runs last, after the
		/// toast.
		/// </summary>
		public static void LogOut(Context context, Action completionHandler = null)
		{
			DeleteUserInfo();

			MonitorJob.Stop(true);

			if (Current.IsDayInitialized() != null)
			{
				SyncJob.Stop(true);
			}

			var locationEnabledActivity = context as BaseActivity;


			if (locationEnabledActivity != null)
			{
				locationEnabledActivity.StopLocationUpdates();
			}

			Cls_Utils.Toast(context, Resource.String.message_close_login, ToastLength.Long);

			completionHandler?.Invoke();
		}

		/// <summary>
		/// When a key is absent, as after DeleteUserInfo, these properties fall back to false, 0,
		/// an empty string or, for IMEI, null.
		/// </summary>
		public static bool IsLogged
        {
			get
			{
				return AppPreferences.Instance.Preferences.GetBoolean("_IsLogged", false);
			}
		}

	  	public static int UserId
		{
			get
			{
                return AppPreferences.Instance.Preferences.GetInt("_UserId", 0);
			}
		}

		public static int CuadrillaId
		{
			get
			{
				return AppPreferences.Instance.Preferences.GetInt("_CuadrillaId", 0);
			}
		}

		public static string UserName
        {
			get
			{
                return AppPreferences.Instance.Preferences.GetString("_Username", string.Empty);
			}
		}

		public static string RealName
		{
			get
			{
                return AppPreferences.Instance.Preferences.GetString("_UserRealName", string.Empty);
			}
		}

		public static bool IsDebugMode
        {
            get
            {
                return AppPreferences.Instance.Preferences.GetBoolean("_DebugMode", false);
            }
        }

		public static bool IsSupervisor
		{
			get
			{
				return AppPreferences.Instance.Preferences.GetBoolean("_IsSupervisor", false);
			}
		}

		public static string IMEI
		{
			get
			{
				return AppPreferences.Instance.Preferences.GetString("_IMEI", null);
			}
		}

	}
}
