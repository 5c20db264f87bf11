/*
 * Returns a device identifier: the value Cls_Login holds when the "_IMEI" preference key exists,
 * otherwise one read from the telephony service.
 */
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using SiProven.Droid.FrameWork;
using System;

namespace SiProven.Droid.Helper
{
    public class IMEIHelper
    {
        public static String GetIMEI()
        {
            
            if (AppPreferences.Instance.Preferences.Contains("_IMEI"))
            {
                return Cls_Login.IMEI;
            }
            return IMEI;
        }

        public static String IMEI
        {
            get
            {
                TelephonyManager telephonyManager = (TelephonyManager)SiProVen.Current.GetSystemService(Android.Content.Context.TelephonyService);

                // The telephony manager is fetched even when it goes unused. From Android 10 (Q)
                // on the result is null, below 8.0 (O) it is DeviceId, and from O up to Q it is
                // Imei.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    return null;
                }
                else
                {
                    if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                    {
                        return telephonyManager.DeviceId;
                    }
                    else
                    {
                        return telephonyManager.Imei;
                    }
                }
            }

        }
    }
}
