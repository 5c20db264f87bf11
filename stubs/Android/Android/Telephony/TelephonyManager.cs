// Stand-in for the Android host (Android.Telephony.TelephonyManager): written from this app's calls.
using System.IO;

namespace Android.Telephony
{
    public enum SimState
    {
        Unknown = 0,
        Absent = 1,
        PinRequired = 2,
        PukRequired = 3,
        NetworkLocked = 4,
        Ready = 5
    }

    /// <summary>
    /// The SIM is ready; the device id is the first line of imei.txt in the device's data folder, else a fixed test IMEI.
    /// </summary>
    public partial class TelephonyManager : Java.Lang.Object
    {
        public const string DefaultImei = "356938035643809";

        public SimState SimState => SimState.Ready;

        public string DeviceId => Imei;

        public string Imei
        {
            get
            {
                string dir = Android.StandIn.Phone.DataDir;
                string file = dir == null ? null : Path.Combine(dir, "imei.txt");
                if (file != null && File.Exists(file))
                {
                    string value = File.ReadAllText(file).Trim();
                    if (value.Length > 0)
                    {
                        return value.Split('\n')[0].Trim();
                    }
                }
                return DefaultImei;
            }
        }
    }
}
