// Stand-in for the Android host (Android.Provider: Settings, MediaStore, DocumentsContract): written from this app's calls.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Provider
{
    public sealed partial class Settings : Java.Lang.Object
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        /// <summary>The device's settings (name -> value); the console may change them.</summary>
        public static Dictionary<string, string> StandInValues { get; } = new Dictionary<string, string>
        {
            ["auto_time"] = "1",
            ["auto_time_zone"] = "1",
            ["location_mode"] = "3",
            ["location_providers_allowed"] = "gps,network"
        };

        /// <summary>
        /// Global, Secure and System all read this one table; Android keeps them apart.
        /// </summary>
        private static string Get(string name)
        {
            lock (StandInValues)
            {
                return StandInValues.TryGetValue(name, out string value) ? value : null;
            }
        }

        private static int GetInt(string name, int? def)
        {
            string value = Get(name);
            if (value != null && int.TryParse(value, out int result))
            {
                return result;
            }
            if (def == null)
            {
                throw new SettingNotFoundException(name);
            }
            return def.Value;
        }

        public partial class NameValueTable : Java.Lang.Object
        {
        }

        public sealed partial class Global : NameValueTable
        {
            public const string AutoTime = "auto_time";
            public const string AutoTimeZone = "auto_time_zone";

            public static int GetInt(ContentResolver cr, string name, int def)
            {
                return Settings.GetInt(name, def);
            }

            public static int GetInt(ContentResolver cr, string name)
            {
                return Settings.GetInt(name, null);
            }
        }

        public sealed partial class Secure : NameValueTable
        {
            public const string LocationMode = "location_mode";
            public const string LocationProvidersAllowed = "location_providers_allowed";

            public static int GetInt(ContentResolver cr, string name)
            {
                return Settings.GetInt(name, null);
            }

            public static int GetInt(ContentResolver cr, string name, int def)
            {
                return Settings.GetInt(name, def);
            }

            public static string GetString(ContentResolver resolver, string name)
            {
                return Get(name);
            }
        }

        public sealed partial class System : NameValueTable
        {
            public const string AutoTime = "auto_time";
            public const string AutoTimeZone = "auto_time_zone";

            public static int GetInt(ContentResolver cr, string name, int def)
            {
                return Settings.GetInt(name, def);
            }
        }

        public partial class SettingNotFoundException : Android.Util.AndroidException
        {
            public SettingNotFoundException(string name) : base(name)
            {
            }
        }
    }

    public enum SecurityLocationMode
    {
        Off = 0,
        SensorsOnly = 1,
        BatterySaving = 2,
        HighAccuracy = 3
    }

    public sealed partial class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public sealed partial class Audio : Java.Lang.Object
        {
            public sealed partial class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }

        public sealed partial class Images : Java.Lang.Object
        {
            public sealed partial class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }

        public sealed partial class Video : Java.Lang.Object
        {
            public sealed partial class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/video/media");
            }
        }
    }

    public sealed partial class DocumentsContract : Java.Lang.Object
    {
        /// <summary>The stand-in's pickers answer with file: uris, never document uris.</summary>
        public static bool IsDocumentUri(Context context, Android.Net.Uri uri)
        {
            // The authority is not checked and tree uris are refused; Android checks for a
            // documents provider and accepts tree/…/document paths.
            return uri?.Scheme == "content" && uri.Path != null && uri.Path.StartsWith("/document/");
        }

        public static string GetDocumentId(Android.Net.Uri documentUri)
        {
            string path = documentUri.Path ?? "";
            // Any other path gives its own text; Android throws for a uri that is not a document
            // uri.
            return path.StartsWith("/document/") ? path.Substring("/document/".Length) : path.TrimStart('/');
        }
    }
}
