// Stand-in for the Android host (Android.Net.ConnectivityManager, Network, NetworkInfo, NetworkCapabilities): written from this app's calls.
namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
        Bluetooth = 2,
        Ethernet = 3
    }

    /// <summary>
    /// The active connection is the console's `network wifi|mobile|off` (Android.StandIn.SystemServices.SetNetwork).
    /// </summary>
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ExtraNoConnectivity = "noConnectivity";

        public Network ActiveNetwork
        {
            get
            {
                string kind = Android.StandIn.SystemServices.NetworkKind;
                // A new Network is made on each read, and Network has no Equals, so two reads
                // never compare equal; Android's Network compares by id.
                return kind == "off" ? null : new Network(kind);
            }
        }

        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                string kind = Android.StandIn.SystemServices.NetworkKind;
                return kind == "off" ? null : new NetworkInfo(kind);
            }
        }

        public NetworkCapabilities GetNetworkCapabilities(Network network)
        {
            return network == null ? null : new NetworkCapabilities(network.Kind);
        }
    }

    public partial class Network : Java.Lang.Object
    {
        internal Network(string kind)
        {
            Kind = kind;
        }

        internal string Kind { get; }

        public override string ToString()
        {
            return Kind;
        }
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        readonly string kind;

        internal NetworkInfo(string kind)
        {
            this.kind = kind;
        }

        public bool IsConnected => true;

        public ConnectivityType Type => kind == "wifi" ? ConnectivityType.Wifi : ConnectivityType.Mobile;

        public string TypeName => kind == "wifi" ? "WIFI" : "MOBILE";
    }

    public partial class NetworkCapabilities : Java.Lang.Object
    {
        readonly string kind;

        internal NetworkCapabilities(string kind)
        {
            this.kind = kind;
        }

        public bool HasTransport(TransportType transportType)
        {
            return transportType == (kind == "wifi" ? TransportType.Wifi : TransportType.Cellular);
        }
    }
}
