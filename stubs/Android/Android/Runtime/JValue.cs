// Stand-in for the Android host (Android.Runtime.JValue): written from the binding's calls (only ever passed as an empty params array).
namespace Android.Runtime
{
    public partial struct JValue
    {
    }
}
