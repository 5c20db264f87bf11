// Stand-in for the Android host (Android.Webkit.MimeTypeMap): written from this app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.Webkit
{
    public partial class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// A short fixed table: other extensions give null here, where Android's MimeTypeMap knows
        /// many more types.
        /// </summary>
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "png", "image/png" }, { "gif", "image/gif" },
            { "bmp", "image/bmp" }, { "webp", "image/webp" }, { "txt", "text/plain" }, { "csv", "text/csv" },
            { "html", "text/html" }, { "htm", "text/html" }, { "xml", "text/xml" }, { "json", "application/json" },
            { "pdf", "application/pdf" }, { "zip", "application/zip" }, { "rar", "application/x-rar-compressed" },
            { "doc", "application/msword" }, { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "xls", "application/vnd.ms-excel" }, { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { "ppt", "application/vnd.ms-powerpoint" }, { "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { "mp3", "audio/mpeg" }, { "mp4", "video/mp4" }, { "3gp", "video/3gpp" }, { "apk", "application/vnd.android.package-archive" }
        };

        private static MimeTypeMap singleton;

        private MimeTypeMap()
        {
        }

        protected MimeTypeMap(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static MimeTypeMap Singleton => singleton ??= new MimeTypeMap();

        /// <summary>The extension of the URL's last path segment (letters, digits and a few marks only, as Android), or "".</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            int cut = url.IndexOfAny(new[] { '#', '?' });
            if (cut >= 0)
            {
                url = url.Substring(0, cut);
            }
            string name = url.Substring(url.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            if (dot < 0 || name.Any(c => !(char.IsLetterOrDigit(c) || "._-()!~*'%&=+$,;@".IndexOf(c) >= 0)))
            {
                return string.Empty;
            }
            return name.Substring(dot + 1);
        }

        public string GetMimeTypeFromExtension(string extension)
        {
            return extension != null && Types.TryGetValue(extension, out string type) ? type : null;
        }

        public string GetExtensionFromMimeType(string mimeType)
        {
            return Types.FirstOrDefault(t => string.Equals(t.Value, mimeType, StringComparison.OrdinalIgnoreCase)).Key;
        }

        public bool HasExtension(string extension)
        {
            return extension != null && Types.ContainsKey(extension);
        }
    }
}
