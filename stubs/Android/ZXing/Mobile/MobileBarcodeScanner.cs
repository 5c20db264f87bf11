// Stand-in for ZXing.Net.Mobile (ZXing.Mobile.MobileBarcodeScanner): written from this app's calls.
using System.Threading.Tasks;

namespace ZXing.Mobile
{
    /// <summary>
    /// Scan waits for the console's `scan TEXT` (Android.StandIn.SystemServices.AnswerScan); a cancel gives null.
    /// </summary>
    public partial class MobileBarcodeScanner
    {
        public MobileBarcodeScanner()
        {
        }

        public string TopText { get; set; }

        public string BottomText { get; set; }

        public static void Initialize(Android.App.Application app)
        {
        }

        public Task<Result> Scan()
        {
            return Android.StandIn.SystemServices.StartScan();
        }
    }
}
