// Stand-in for the Android host (Android.Preferences.PreferenceManager): written from this app's calls.
using Android.Content;
using Android.StandIn;

namespace Android.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return SharedPreferences.Open(Phone.Resources.PackageName + "_preferences");
        }
    }
}
