// Stand-in for the Android host (Android.App.DownloadManager): written from this app's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Android.App
{
    [Flags]
    public enum DownloadNetwork
    {
        Mobile = 1,
        Wifi = 2
    }

    public enum DownloadStatus
    {
        Pending = 1,
        Running = 2,
        Paused = 4,
        Successful = 8,
        Failed = 16
    }

    public enum DownloadVisibility
    {
        Visible = 0,
        VisibleNotifyCompleted = 1,
        Hidden = 2,
        VisibleNotifyOnlyCompletion = 3
    }

    /// <summary>
    /// Downloads with HttpClient (default proxy settings) into the request's destination under the device's storage,
    /// then broadcasts DOWNLOAD_COMPLETE with the id. While the connection is off a download stays pending. The
    /// table of downloads is kept in downloads.txt in the device's data folder, so it survives a restart.
    /// </summary>
    public partial class DownloadManager : Java.Lang.Object
    {
        public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
        public const string ExtraDownloadId = "extra_download_id";
        public const string ColumnId = "_id";
        public const string ColumnTitle = "title";
        public const string ColumnUri = "uri";
        public const string ColumnStatus = "status";
        public const string ColumnLocalUri = "local_uri";
        public const string ColumnBytesDownloadedSoFar = "bytes_so_far";
        public const string ColumnTotalSizeBytes = "total_size";

        static readonly string[] Columns = { ColumnId, ColumnTitle, ColumnUri, ColumnStatus, ColumnLocalUri, ColumnBytesDownloadedSoFar, ColumnTotalSizeBytes };

        sealed class Entry
        {
            public long Id;
            public string Title;
            public string Uri;
            public string Path;
            public DownloadStatus Status;
            public long Bytes;
        }

        static readonly object Gate = new object();
        static List<Entry> entries;
        static HttpClient http;

        public long Enqueue(Request request)
        {
            Entry entry;
            lock (Gate)
            {
                Load();
                long id = 1;
                foreach (Entry e in entries)
                {
                    id = Math.Max(id, e.Id + 1);
                }
                string uri = request.Uri.ToString();
                entry = new Entry
                {
                    Id = id,
                    Title = request.Title ?? System.IO.Path.GetFileName(request.Uri.Path ?? string.Empty),
                    Uri = uri,
                    Path = request.DestinationPath ?? System.IO.Path.Combine(Android.StandIn.Phone.Folder("cache/downloads").AbsolutePath, id + ".bin"),
                    Status = DownloadStatus.Pending,
                    Bytes = -1
                };
                entries.Add(entry);
                Save();
            }
            if (Android.StandIn.SystemServices.NetworkKind != "off")
            {
                Start(entry);
            }
            return entry.Id;
        }

        public Android.Database.ICursor InvokeQuery(Query query)
        {
            var rows = new List<object[]>();
            lock (Gate)
            {
                Load();
                foreach (Entry e in entries)
                {
                    if (query.Ids == null || Array.IndexOf(query.Ids, e.Id) >= 0)
                    {
                        // Bytes so far stay 0 and total size -1 until the download ends, unlike
                        // Android, which reports progress while it runs.
                        rows.Add(new object[]
                        {
                            e.Id, e.Title, e.Uri, (int)e.Status,
                            e.Status == DownloadStatus.Successful ? "file://" + e.Path.Replace("%", "%25").Replace(" ", "%20") : null,
                            Math.Max(0, e.Bytes), e.Bytes
                        });
                    }
                }
            }
            return new Android.StandIn.StandInCursor(Columns, rows.ToArray());
        }

        /// <summary>Starts the downloads left pending while the connection was off.</summary>
        internal static void ResumePending()
        {
            var pending = new List<Entry>();
            lock (Gate)
            {
                Load();
                pending.AddRange(entries.FindAll(e => e.Status == DownloadStatus.Pending));
            }
            foreach (Entry e in pending)
            {
                Start(e);
            }
        }

        static void Start(Entry entry)
        {
            lock (Gate)
            {
                entry.Status = DownloadStatus.Running;
                Save();
            }
            Task.Run(async () =>
            {
                bool ok = false;
                long bytes = -1;
                try
                {
                    lock (Gate)
                    {
                        http ??= new HttpClient();
                    }
                    using (HttpResponseMessage response = await http.GetAsync(entry.Uri))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            byte[] data = await response.Content.ReadAsByteArrayAsync();
                            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(entry.Path));
                            File.WriteAllBytes(entry.Path, data);
                            bytes = data.Length;
                            ok = true;
                        }
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is IOException || e is TaskCanceledException || e is UnauthorizedAccessException)
                {
                    Console.Error.WriteLine("[download] " + entry.Uri + ": " + e.Message);
                }
                lock (Gate)
                {
                    entry.Status = ok ? DownloadStatus.Successful : DownloadStatus.Failed;
                    entry.Bytes = bytes;
                    Save();
                }
                Android.StandIn.Phone.Post(() =>
                {
                    var done = new Android.Content.Intent(ActionDownloadComplete);
                    done.PutExtra(ExtraDownloadId, entry.Id);
                    Android.StandIn.Phone.Context?.SendBroadcast(done);
                });
            });
        }

        static string TableFile => System.IO.Path.Combine(Android.StandIn.Phone.DataDir ?? ".device", "downloads.txt");

        static void Load()
        {
            if (entries != null)
            {
                return;
            }
            entries = new List<Entry>();
            if (!File.Exists(TableFile))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(TableFile))
            {
                string[] f = line.Split('\t');
                if (f.Length == 6)
                {
                    var status = (DownloadStatus)int.Parse(f[4]);
                    entries.Add(new Entry
                    {
                        Id = long.Parse(f[0]),
                        Title = f[1],
                        Uri = f[2],
                        Path = f[3],
                        // A download cut short by the end of the last run is failed.
                        Status = status == DownloadStatus.Running ? DownloadStatus.Failed : status,
                        Bytes = long.Parse(f[5])
                    });
                }
            }
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (Entry e in entries)
            {
                lines.Add(string.Join("\t", e.Id, e.Title, e.Uri, e.Path, (int)e.Status, e.Bytes));
            }
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(TableFile)));
            File.WriteAllLines(TableFile, lines);
        }

        public partial class Query : Java.Lang.Object
        {
            internal long[] Ids;

            public Query()
            {
            }

            public Query SetFilterById(params long[] ids)
            {
                Ids = ids;
                return this;
            }
        }

        public partial class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            internal Android.Net.Uri Uri { get; }

            internal string Title { get; private set; }

            internal string DestinationPath { get; private set; }

            /// <summary>
            /// Network types, roaming, notification visibility and description are ignored in this
            /// stub, while Android honours them.
            /// </summary>
            public Request SetAllowedNetworkTypes(DownloadNetwork flags)
            {
                return this;
            }

            public Request SetAllowedOverRoaming(bool allowed)
            {
                return this;
            }

            public Request SetNotificationVisibility(DownloadVisibility visibility)
            {
                return this;
            }

            public Request SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public Request SetDescription(string description)
            {
                return this;
            }

            /// <summary>The folder dirType (e.g. Download) of the device's external storage.</summary>
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                DestinationPath = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(dirType).AbsolutePath, subPath);
                return this;
            }

            public Request SetDestinationInExternalFilesDir(Android.Content.Context context, string dirType, string subPath)
            {
                DestinationPath = System.IO.Path.Combine(context.GetExternalFilesDir(dirType).AbsolutePath, subPath);
                return this;
            }

            public Request SetDestinationUri(Android.Net.Uri uri)
            {
                DestinationPath = uri.Path;
                return this;
            }
        }
    }
}
