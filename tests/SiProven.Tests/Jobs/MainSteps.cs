using Android.StandIn;
using SiProven.Droid;
using SiProven.Droid.Database;
using SQLite;

namespace SiProven.Tests.Jobs
{
    public sealed partial class PhoneFixture
    {
        /// <summary>The app's own database connection.</summary>
        public SQLiteAsyncConnection Db => Repository.Instance.Connection;

        /// <summary>The main screen on top, or null.</summary>
        public MainActivity Main => Phone.CurrentActivity as MainActivity;

        /// <summary>Whether a work day is open (SiProVen.IsDayInitialized).</summary>
        public bool DayStarted => Phone.Run(() => SiProven.Droid.SiProVen.Current.IsDayInitialized() != null);

        /// <summary>
        /// Brings the phone to the main screen logged in as that user: logs in from the login
        /// screen, else goes back until Main is on top.
        /// </summary>
        public void ToMain(string user, string password)
        {
            for (int i = 0; i < 5 && Screen != "MainActivity" && Screen != "LoginActivity" && Screen != null; i++)
            {
                Do("back");
            }
            if (Screen == "LoginActivity")
            {
                LogIn(user, password);
            }
        }

        /// <summary>What the screen shows now (as the console's `screen`, without waiting).</summary>
        public string ScreenNow => Phone.Run(() => Device.ScreenText.Render());

        /// <summary>
        /// Main's list of visits (rdoIsPDV) or tasks (rdoIsTarea) with that filter, for that day
        /// (chosen on the planned filter's date picker): the user's taps for what differs from
        /// what Main shows. Returns the screen.
        /// </summary>
        public string ShowList(string kind, string filter, System.DateTime day)
        {
            MainActivity main = Main;
            bool isTarea = Phone.Run(() => main.IsTarea);
            int shown = Phone.Run(() => main.FindViewById<Android.Widget.RadioGroup>(Resource.Id.cntFilterPDV).CheckedRadioButtonId);
            if (isTarea != (kind == "rdoIsTarea"))
            {
                Do("check " + kind);
            }
            if (Phone.Run(() => main.Current.Date) != day.Date)
            {
                if (shown != Resource.Id.rdoPDVsSchedule)
                {
                    Do("check rdoPDVsSchedule");
                    shown = Resource.Id.rdoPDVsSchedule;
                }
                Do("tap tvCurrentDate", "set datePicker " + day.ToString("yyyy-MM-dd"), "button positive");
            }
            if (shown != Phone.Resources.GetId(filter))
            {
                Do("check " + filter);
            }
            return ScreenNow;
        }

        /// <summary>Logs out through the drawer and logs in as that user.</summary>
        public string SwitchUser(string user, string password)
        {
            string text = Do("menu mnuLogOut", "button negative");
            return text + LogIn(user, password);
        }
    }
}
