// Stand-in for the Android host (runtime permissions): ungranted at first, answered at the console, kept in DataDir.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;

namespace Android.StandIn
{
    /// <summary>Runtime (dangerous) permissions: the granted and the once-denied ones, stored in DataDir/permissions.json.</summary>
    public static class Permissions
    {
        private static readonly string[] runtime =
        {
            "android.permission.ACCESS_FINE_LOCATION", "android.permission.ACCESS_COARSE_LOCATION",
            "android.permission.ACCESS_BACKGROUND_LOCATION", "android.permission.CAMERA",
            "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE",
            "android.permission.READ_PHONE_STATE", "android.permission.RECORD_AUDIO",
            "android.permission.READ_CONTACTS", "android.permission.CALL_PHONE"
        };

        private static readonly List<Request> queue = new List<Request>();
        private static HashSet<string> granted = new HashSet<string>();
        private static HashSet<string> denied = new HashSet<string>();

        public sealed class Request
        {
            public Activity Activity;
            public string[] Names;
            public int RequestCode;
        }

        /// <summary>The request the console should answer (null when none).</summary>
        public static Request Pending
        {
            get
            {
                lock (queue)
                {
                    return queue.FirstOrDefault();
                }
            }
        }

        public static bool IsGranted(string permission)
        {
            // Any permission not in this list counts as granted, even one the manifest never
            // declares; Android grants normal permissions only when declared.
            if (Array.IndexOf(runtime, permission) < 0)
            {
                return true;
            }
            lock (queue)
            {
                return granted.Contains(permission);
            }
        }

        /// <summary>Android shows a rationale for a permission the user has denied before.</summary>
        public static bool ShouldShowRationale(string permission)
        {
            lock (queue)
            {
                // Stays true after any number of denials; Android turns it false once the user
                // chooses not to be asked again.
                return denied.Contains(permission) && !granted.Contains(permission);
            }
        }

        internal static void Ask(Activity activity, string[] names, int requestCode)
        {
            Request request = new Request { Activity = activity, Names = names ?? new string[0], RequestCode = requestCode };
            if (request.Names.All(IsGranted))
            {
                // Everything is granted already: Android answers at once without asking.
                Phone.Post(() => Deliver(request));
                return;
            }
            lock (queue)
            {
                queue.Add(request);
            }
        }

        internal static void Answer(bool grant)
        {
            Request request;
            lock (queue)
            {
                request = queue.FirstOrDefault();
                if (request == null)
                {
                    return;
                }
                queue.RemoveAt(0);
                foreach (string name in request.Names)
                {
                    if (Array.IndexOf(runtime, name) < 0)
                    {
                        continue;
                    }
                    if (grant)
                    {
                        granted.Add(name);
                        denied.Remove(name);
                    }
                    else
                    {
                        denied.Add(name);
                    }
                }
                Save();
            }
            Phone.Run(() => Deliver(request));
        }

        internal static void Load()
        {
            string file = FilePath();
            if (!File.Exists(file))
            {
                return;
            }
            Dictionary<string, string[]> stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file));
            lock (queue)
            {
                granted = new HashSet<string>(stored.TryGetValue("granted", out string[] g) ? g : new string[0]);
                denied = new HashSet<string>(stored.TryGetValue("denied", out string[] d) ? d : new string[0]);
            }
        }

        private static void Save()
        {
            Dictionary<string, string[]> stored = new Dictionary<string, string[]>
            {
                ["granted"] = granted.ToArray(),
                ["denied"] = denied.ToArray()
            };
            File.WriteAllText(FilePath(), JsonSerializer.Serialize(stored));
        }

        private static string FilePath()
        {
            return Path.Combine(Phone.DataDir, "permissions.json");
        }

        private static void Deliver(Request request)
        {
            Permission[] results = request.Names.Select(n => IsGranted(n) ? Permission.Granted : Permission.Denied).ToArray();
            request.Activity?.OnRequestPermissionsResult(request.RequestCode, request.Names, results);
        }
    }
}
