// Stand-in for the Android host (Android.Net.Wifi): the app imports the namespace and uses none of its types.
namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
    }
}
