using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Java.IO;
using SiProven.Droid;
using SiProven.Droid.FrameWork;
using System;
using System.Text;
using System.Threading;

namespace SiProven.Droid.Base
{
	/// <summary>
	/// Base screen holding one GPS alert, one progress dialog and one cancellation source for its
	/// current request.
	/// </summary>
	public class Base : AppCompatActivity
	{
		public static SiProVen Current { get { return SiProVen.Current; } }

		public View RootLayout { get { return FindViewById(Resource.Id.root_layout); } }

		protected CancellationTokenSource CancellationToken { get; set; }

		public Android.App.AlertDialog GpsAlert { get; set; }

		public ProgressDialog Loader { get; set; }

		public void ShowNoInternetMessage()
		{
			Cls_Utils.Toast(this, Resource.String.errConnection, ToastLength.Long);
		}

		public CancellationTokenSource NewTokenRequest()
		{
			// Replaces the previous source without cancelling it, so Cancel reaches only the
			// latest request.
			CancellationToken = new CancellationTokenSource();
			return CancellationToken;
		}

		public void Cancel()
		{
			CancellationToken?.Cancel();
		}

		/// <summary>
		/// Muestra el mensaje indicando que el GPS del dispositivo ha sido desactivado
		/// </summary>
		/// <param name="persistCheck">Si es falso, se muestra un mensaje con la opcion Aceptar el cual cierra el mensaje</param>
		public void ShowGPSAlert(bool persistCheck = false)
		{
			// Only one alert is kept. Nothing is shown while the activity is finishing.
			HideGPSAlert();
			if (!IsFinishing)
			{
				var builder = new Android.App.AlertDialog.Builder(this)
					.SetTitle(Resource.String.gpsSettingsAlertTitle)
					.SetMessage(Resource.String.gpsSettingsAlertMessage)
					.SetCancelable(!persistCheck);
				if (!persistCheck)
					builder.SetPositiveButton(Resource.String.accept, (o, args) => { });
				GpsAlert = builder.Show();
			}
		}

		/// <summary>
		/// Oculta el cuadro de diálogo del estatus GPS
		/// </summary>
		public void HideGPSAlert()
		{
			try
			{
				// Dismiss may throw when the window is no longer attached, and such errors are
				// ignored.
				if (GpsAlert != null && GpsAlert.IsShowing)
					GpsAlert.Dismiss();
			}
			catch (Java.Lang.IllegalArgumentException) { }
			catch (Exception) { }
		}

		/// <summary>
		/// Muestra un mensaje con un texto específico
		/// </summary>
		/// <param name="message"></param>
		/// <param name="protectContent"></param>
		public void ShowLoader(string message, bool protectContent = false)
		{
			// Any earlier loader is dismissed so only one shows.
			HideLoader();
			Loader = Cls_Utils.ProgressDialog(this, message, protectContent);
			Loader.Show();
		}

		/// <summary>
		/// Mostrar un mensaje por medio de su identificador
		/// </summary>
		/// <param name="resMessage"></param>
		/// <param name="protectContent"></param>
		public void ShowLoader(int resMessage, bool protectContent = false)
		{
			HideLoader();
			Loader = Cls_Utils.ProgressDialog(this, resMessage, protectContent);
			Loader.Show();
		}

		/// <summary>
		/// Establece la leyenda en el cuadro de diálogo
		/// </summary>
		/// <param name="resMessage"></param>
		/// <param name="showIfNeeded"></param>
		public void SetLoaderMessage(int resMessage, bool showIfNeeded = false)
		{
			// Shows a hidden loader again only when showIfNeeded says so. It does nothing before a
			// loader exists.
			if (Loader != null)
			{
				if (!Loader.IsShowing && showIfNeeded)
					Loader.Show();
				Loader.SetMessage(SiProVen.Current.GetString(resMessage));
			}
		}

		/// <summary>
		/// Ocultar el molesto cuadro de diálogo
		/// </summary>
		public void HideLoader()
		{
			try
			{
				if (Loader != null)
					if (Loader.IsShowing)
						Loader.Dismiss();
			}
			catch (Java.Lang.IllegalArgumentException) { }
			catch (System.Exception) { }
		}
	}
}
