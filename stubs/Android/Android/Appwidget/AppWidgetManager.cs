// Stand-in for the Android host (Android.Appwidget): the app imports the namespace and uses none of its types.
namespace Android.Appwidget
{
    public partial class AppWidgetManager : Java.Lang.Object
    {
    }
}
