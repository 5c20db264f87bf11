// Stand-in for the Android host (Android.Locations.Location): written from this app's calls.
namespace Android.Locations
{
    public partial class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Accuracy { get; set; }

        public string Provider { get; set; }

        /// <summary>UTC time of the fix in milliseconds since 1970.</summary>
        public long Time { get; set; }

        public override string ToString()
        {
            return "Location[" + Provider + " " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + " acc=" + Accuracy + "]";
        }
    }
}
