using System.IO;
using System.Reflection;
using Android.App;
using Android.Content;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Job;

namespace SiProven.Tests.Jobs
{
    public sealed partial class PhoneFixture
    {
        /// <summary>From wherever the walk is: back to Main (logging in when the login form shows), then the logo opens Tools.</summary>
        public string OpenTools()
        {
            string text = string.Empty;
            for (int i = 0; i < 5 && Screen != "MainActivity" && Screen != "LoginActivity"; i++)
            {
                text += Do("back");
            }
            if (Screen == "LoginActivity")
            {
                text += LogIn("campo1", "campo123");
            }
            return text + Do("tap imgLogo");
        }

        /// <summary>A work day is open (the app's own check).</summary>
        public static bool DayOpen => SiProven.Droid.SiProVen.Current.IsDayInitialized() != null;

        /// <summary>The sync alarm's pending intent is live (armed by StartNow, cancelled by Stop).</summary>
        public static bool SyncAlarmArmed
        {
            get
            {
                Context context = SiProven.Droid.SiProVen.Current.ApplicationContext;
                Intent intent = new Intent(context, typeof(SyncJob).GetNestedType("SyncReceiver", BindingFlags.NonPublic));
                return PendingIntent.GetBroadcast(context, SyncJob.SyncAlarmId, intent, PendingIntentFlags.NoCreate) != null;
            }
        }

        public static bool Pref(string key) => AppPreferences.Instance.Preferences.Contains(key);

        public static T Scalar<T>(string sql, params object[] args) => Repository.Instance.Connection.ExecuteScalarAsync<T>(sql, args).Result;

        public static void Sql(string sql, params object[] args) => Repository.Instance.Connection.ExecuteAsync(sql, args).Wait();

        /// <summary>What the server stand-in stored of the uploads (its state.json).</summary>
        public string ServerState => File.ReadAllText(Path.Combine(Folder, "server", "state.json"));
    }
}
