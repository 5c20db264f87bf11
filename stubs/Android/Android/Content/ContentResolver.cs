// Stand-in for the Android host (Android.Content.ContentResolver, ContentUris, ClipData, ClipboardManager): written from this app's calls.
using System;
using System.IO;
using Android.Database;

namespace Android.Content
{
    public partial class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        /// <summary>The MIME type of the file a uri names, from its extension.</summary>
        public string GetType(Android.Net.Uri url)
        {
            string path = url?.StandInFilePath;
            if (path == null)
            {
                return null;
            }
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".png":
                    return "image/png";
                case ".gif":
                    return "image/gif";
                case ".bmp":
                    return "image/bmp";
                case ".pdf":
                    return "application/pdf";
                case ".txt":
                    return "text/plain";
                case ".mp4":
                    return "video/mp4";
                case ".mp3":
                    return "audio/mpeg";
                default:
                    return "application/octet-stream";
            }
        }

        /// <summary>A one-row cursor with the uri's file path as "_data" (and its name as "_display_name").</summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            string path = uri?.StandInFilePath;
            if (path == null)
            {
                return null;
            }
            // Projection, selection, arguments and sort order are ignored: every query gets these
            // three columns in one row, unlike a real provider.
            return new StandIn.StandInCursor(new[] { "_data", "_display_name", "_size" },
                new object[] { path, Path.GetFileName(path), File.Exists(path) ? new FileInfo(path).Length : 0L });
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            return File.OpenRead(uri.StandInFilePath);
        }

        public Stream OpenOutputStream(Android.Net.Uri uri)
        {
            return File.Create(uri.StandInFilePath);
        }
    }

    public partial class ContentUris : Java.Lang.Object
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id)
        {
            return Android.Net.Uri.Parse(contentUri.ToString().TrimEnd('/') + "/" + id);
        }
    }

    public partial class ClipData : Java.Lang.Object
    {
        private ClipData(string label, string text)
        {
            Label = label;
            Text = text;
        }

        public string Label { get; }

        public string Text { get; }

        public static ClipData NewPlainText(string label, string text)
        {
            return new ClipData(label, text);
        }
    }

    public partial class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();

        public ClipData PrimaryClip { get; set; }
    }
}
