// Stand-in for the Android host (Android.Gms.Common.Apis): the app imports the namespace and uses none of its types.
namespace Android.Gms.Common.Apis
{
    public partial class GoogleApiClient : Java.Lang.Object
    {
    }
}
