// Stand-in for the Android host (Android.Media.ExifInterface, Orientation): written from this app's calls.
namespace Android.Media
{
    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8
    }

    /// <summary>
    /// No EXIF reader: every tag reads as its default value.
    /// </summary>
    public partial class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        public ExifInterface(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return defaultValue;
        }
    }
}
