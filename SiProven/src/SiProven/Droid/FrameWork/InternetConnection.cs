/*
 * Reports whether the device has an active network connection, returning false for a null context
 * or a missing connectivity service.
 */
using Android.Content;
using Android.Net;

namespace SiProven.Droid.FrameWork
{
    public class InternetConnection
    {
		public static bool IsConnected(Context context)
		{
			if (context == null)
			{
				return false;
			}

			var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			if (connectivityManager != null)
			{
				// From Android Q on, true means the active network has a cellular, Wi-Fi or
				// Ethernet transport; any other transport, or no active network, gives false.
				// Older versions use the active network info's connected flag, and any exception
				// there gives false.
				if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Q)
				{
					var capabilities = connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork);
					if(capabilities != null)
					{
						if (capabilities.HasTransport(TransportType.Cellular))
						{
							return true;
						}
						if (capabilities.HasTransport(TransportType.Wifi))
						{
							return true;
						}
						if (capabilities.HasTransport(TransportType.Ethernet))
						{
							return true;
						}
					}
				}
				else
				{
					try
					{
						var activeNetwork = connectivityManager.ActiveNetworkInfo;
						if (activeNetwork != null && activeNetwork.IsConnected)
						{
							return true;
						}
					}
					catch
					{
						return false;
					}
				}
			}

			return false;
		}
	}
}
