// Stand-in for the Android host (Android.Net.Uri): written from this app's calls.
using System;
using System.Collections.Generic;

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private static readonly Dictionary<string, string> contentFiles = new Dictionary<string, string>();
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
            int colon = text.IndexOf(':');
            int slash = text.IndexOf('/');
            if (colon > 0 && (slash < 0 || colon < slash))
            {
                Scheme = text.Substring(0, colon);
                string rest = text.Substring(colon + 1);
                if (rest.StartsWith("//"))
                {
                    rest = rest.Substring(2);
                    int end = rest.IndexOfAny(new[] { '/', '?', '#' });
                    Authority = end < 0 ? rest : rest.Substring(0, end);
                    rest = end < 0 ? "" : rest.Substring(end);
                }
                // Opaque uris such as mailto:x get a path here; Android gives them none.
                int query = rest.IndexOfAny(new[] { '?', '#' });
                Path = System.Uri.UnescapeDataString(query < 0 ? rest : rest.Substring(0, query));
            }
            else
            {
                // Without a scheme the whole text is the path, with the query kept and nothing
                // decoded; Android splits off the query and decodes.
                Path = text;
            }
        }

        public string Scheme { get; }

        public string Authority { get; }

        public string Path { get; }

        public string LastPathSegment
        {
            get
            {
                string path = Path?.TrimEnd('/');
                return string.IsNullOrEmpty(path) ? null : path.Substring(path.LastIndexOf('/') + 1);
            }
        }

        /// <summary>The local file this uri stands for (file:, a FileProvider content: uri, or a bare path), or null.</summary>
        public string StandInFilePath
        {
            get
            {
                if (Scheme == null || Scheme == "file")
                {
                    return Path;
                }
                lock (contentFiles)
                {
                    return contentFiles.TryGetValue(text, out string file) ? file : null;
                }
            }
        }

        public static Uri Parse(string uriString)
        {
            return uriString == null ? null : new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        /// <summary>A content: uri that stands for a local file (FileProvider).</summary>
        internal static Uri ForContent(string authority, string file)
        {
            string text = "content://" + authority + "/files" + file.Replace("%", "%25").Replace(" ", "%20");
            lock (contentFiles)
            {
                contentFiles[text] = file;
            }
            return new Uri(text);
        }

        public override string ToString()
        {
            return text;
        }

        public override bool Equals(object obj)
        {
            return obj is Uri other && other.text == text;
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }
    }
}
