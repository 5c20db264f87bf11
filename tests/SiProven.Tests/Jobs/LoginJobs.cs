using System;
using System.Reflection;
using Android.Content;
using SiProven.Droid;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using SiProven.Droid.Job;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Extensions;
using Xunit;
using AndroidPhone = Android.StandIn.Phone;
using App = SiProven.Droid.SiProVen;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProven.Tests.Jobs
{
    /// <summary>Launch, permissions, login, disclosure and relaunch (S01-S09); logout and the inactive user (S90-S99).</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Preference keys of a session. After a logout, S90 requires that none of them remain.
        /// </summary>
        private static readonly string[] SessionKeys = { "_IsLogged", "_UserRealName", "_UserId", "_CuadrillaId", "_IsSupervisor", "_DebugMode", "_Username", "_IMEI" };

        private static ISharedPreferences Prefs => AppPreferences.Instance.Preferences;

        /// <summary>
        /// True while the monitor alarm (MonitorReceiver, MonitorAlarmId) is armed. Login arms it,
        /// and every logout path must disarm it.
        /// </summary>
        private bool MonitorArmed => phone.IsAlarmArmed(typeof(MonitorJob.MonitorReceiver), MonitorJob.MonitorAlarmId);

        [Fact]
        public void S01_LaunchAsksForPermissionsThenShowsTheLoginForm()
        {
            // The Application's start seeded the position that IsDayInitialized compares against.
            Assert.Equal(Actividad.DateStatus.System, App.Position.Indicator);
            Assert.Equal(DateTime.Today, App.Position.Date.Date);
            Assert.Contains("permission request: android.permission.CAMERA", phone.Started);

            // Denied: the rationale snackbar, whose OK opens the app's settings and closes the login screen.
            string rationale = phone.ResString(Resource.String.rationale_permission);
            // Denying shows the rationale snackbar, and its OK button opens the app's settings
            // page.
            Assert.Contains("snackbar: " + rationale + " [" + phone.ResString(Resource.String.ok) + "]", phone.Do("deny"));
            Assert.Contains("other app: android.settings.APPLICATION_DETAILS_SETTINGS", phone.Do("tap snackbar"));
            // Null screen: the login screen closed when the settings page opened.
            Assert.Null(phone.Screen);

            // Back from the settings, the launcher icon: once denied, the request waits behind the rationale snackbar.
            Assert.Contains("snackbar: " + rationale, phone.Do("cancel", "launch"));
            // The retried request asks for all three permissions at once, not only the camera.
            Assert.Contains("permission request: android.permission.CAMERA, android.permission.WRITE_EXTERNAL_STORAGE, android.permission.READ_PHONE_STATE",
                phone.Do("tap snackbar"));
            string screen = phone.Do("grant", "screen");
            Assert.Contains("txtusename", screen);
            Assert.Contains("txtpassword", screen);
            Assert.Contains("loginButton", screen);
            Assert.Contains("versionApp TextView \"1.0\"", screen);
        }

        [Fact]
        public void S01_LoginFormChecksTheFieldsTheConnectionTheGpsAndThePassword()
        {
            string user = phone.ResString(Resource.String.login_required_user);
            string pass = phone.ResString(Resource.String.login_required_pass);

            // ValidateLogin: each empty field shows its error, the first empty one takes the focus, nothing is sent.
            Assert.DoesNotContain("toast:", phone.Do("tap loginButton"));
            Assert.Equal(user, phone.FieldError(Resource.Id.txtusename));
            Assert.Equal(pass, phone.FieldError(Resource.Id.txtpassword));
            Assert.Equal(Resource.Id.txtusename, phone.FocusedId);

            // Filling only the user name clears its error and moves the focus to the password.
            Assert.DoesNotContain("toast:", phone.Do("type txtusename campo1", "tap loginButton"));
            Assert.Null(phone.FieldError(Resource.Id.txtusename));
            Assert.Equal(pass, phone.FieldError(Resource.Id.txtpassword));
            Assert.Equal(Resource.Id.txtpassword, phone.FocusedId);

            // "type" with no text empties the user-name field, so the focus goes back to it.
            Assert.DoesNotContain("toast:", phone.Do("type txtusename", "type txtpassword campo123", "tap loginButton"));
            Assert.Equal(user, phone.FieldError(Resource.Id.txtusename));
            Assert.Null(phone.FieldError(Resource.Id.txtpassword));
            Assert.Equal(Resource.Id.txtusename, phone.FocusedId);

            // No connection, then GPS off: checked before the login is tried.
            string text = phone.Do("type txtusename campo1", "network off", "tap loginButton", "network wifi");
            Assert.Contains("toast: " + phone.ResString(Resource.String.errConnection), text);
            text = phone.Do("location off", "tap loginButton");
            Assert.Contains("dialog AlertDialog \"" + phone.ResString(Resource.String.gpsSettingsAlertTitle) + "\"", text);
            // The positive button closes the GPS dialog, then location comes back on for the
            // password attempt.
            phone.Do("button positive", "location on");

            // A wrong password: the server's message.
            Assert.Contains("toast: Usuario o contraseña incorrectos", phone.Do("type txtpassword wrong", "tap loginButton"));
            Assert.False(Cls_Login.IsLogged);
            Assert.Equal("LoginActivity", phone.Screen);
        }

        [Fact]
        public void S02_LoginWithTheSeedUserOpensTheDisclosureThenMain()
        {
            string text = phone.Do("type txtusename campo1", "type txtpassword campo123", "tap loginButton");
            Assert.Contains("toast: " + phone.ResString(Resource.String.message_login_success), text);
            Assert.Equal("DisclosureActivity", phone.Screen);

            // The session, the access record and the monitor alarm.
            Assert.True(Cls_Login.IsLogged);
            // These values come from the seed user campo1, and the IMEI is the phone's.
            Assert.Equal(7, Cls_Login.UserId);
            Assert.Equal(1, Cls_Login.CuadrillaId);
            Assert.Equal("Juan Pérez", Cls_Login.RealName);
            Assert.False(Cls_Login.IsSupervisor);
            Assert.True(Cls_Login.IsDebugMode);
            Assert.Equal("campo1", Cls_Login.UserName);
            Assert.Equal("356938035643809", Cls_Login.IMEI);
            Assert.True(MonitorArmed);

            // The slide, then fine location (130), then background location (129), then Main.
            Assert.Contains(phone.ResString(Resource.String.prominent_dialog_title), phone.Do("screen"));
            // Tapping done on the slide asks for coarse and fine location together. Background
            // location comes only after they are granted.
            Assert.Contains("permission request: android.permission.ACCESS_COARSE_LOCATION, android.permission.ACCESS_FINE_LOCATION", phone.Do("tap done"));
            Assert.Contains("permission request: android.permission.ACCESS_BACKGROUND_LOCATION", phone.Do("grant"));
            phone.Do("grant");
            Assert.Equal("MainActivity", phone.Screen);
            // Main is the only activity left, so back cannot return to the login or disclosure
            // screen.
            Assert.Single(AndroidPhone.Activities);
            // A new user's access is generated by Main's first start.
            Assert.Equal(7, AccesosHelper.GetAccess("campo1").Result.user_id);
        }

        [Fact]
        public void S03_RelaunchLogsOutOnceThenGoesStraightToMain()
        {
            // A storage from before the one-time logout: a session and no SIPROVEN_LOGOUT_KEY.
            phone.Do("back");
            Assert.Null(phone.Screen);
            // Removing the key makes the storage look older than the one-time logout, so the
            // launch must log out once and then set the key.
            AppPreferences.Instance.Editor.Remove("SIPROVEN_LOGOUT_KEY").Apply();
            string text = phone.Do("launch");
            Assert.Contains("toast: " + phone.ResString(Resource.String.message_close_login), text);
            Assert.Equal("LoginActivity", phone.Screen);
            Assert.False(Cls_Login.IsLogged);
            Assert.False(MonitorArmed);
            Assert.True(Prefs.GetBoolean("SIPROVEN_LOGOUT_KEY", false));

            // With background location granted, a login goes straight to Main.
            Assert.DoesNotContain("[DisclosureActivity", phone.Do("type txtusename campo1", "type txtpassword campo123", "tap loginButton"));
            Assert.Equal("MainActivity", phone.Screen);

            // The next launch keeps the session; a carried-over _FirstTime rebuilds the access record first.
            phone.Do("back");
            // A leftover _FirstTime flag plus a deleted access record: the launch must rebuild the
            // record before it clears the flag.
            AppPreferences.Instance.Editor.PutBoolean("_FirstTime", true).Apply();
            Repository.Instance.Connection.DeleteAsync<Acceso>("campo1").Wait();
            Assert.DoesNotContain("toast:", phone.Do("launch"));
            Assert.Equal("MainActivity", phone.Screen);
            Assert.True(Cls_Login.IsLogged);
            Assert.False(Prefs.Contains("_FirstTime"));
            Assert.Equal(7, AccesosHelper.GetAccess("campo1").Result.user_id);
        }

        [Fact]
        public void S90_LogoutFromTheDrawerEndsTheSession()
        {
            phone.ToMainAsCampo1();
            // Read before logging out. The sync alarm check below only means something when a day
            // was open.
            bool dayOpen = App.Current.IsDayInitialized() != null;

            // The confirmation's positive button is Cancel.
            Assert.Contains(phone.ResString(Resource.String.msj_AreYouSure_LogOut), phone.Do("menu mnuLogOut"));
            // This dialog's positive button cancels, so the session must survive.
            phone.Do("button positive");
            Assert.True(Cls_Login.IsLogged);
            Assert.Equal("MainActivity", phone.Screen);

            string text = phone.Do("menu mnuLogOut", "button negative");
            Assert.Contains("toast: " + phone.ResString(Resource.String.message_close_login), text);
            Assert.Equal("LoginActivity", phone.Screen);
            Assert.Single(AndroidPhone.Activities);
            Assert.All(SessionKeys, key => Assert.False(Prefs.Contains(key), key));
            Assert.False(MonitorArmed);
            if (dayOpen)
            {
                // SyncReceiver is not public, so it is found by reflection.
                Assert.False(phone.IsAlarmArmed(typeof(SyncJob).GetNestedType("SyncReceiver", BindingFlags.NonPublic), SyncJob.SyncAlarmId));
            }
        }

        [Fact]
        public void S91_InactiveUserIsLoggedOutByMainUntilALaterLogin()
        {
            // Works from either screen: any open session is ended first, so baja1 logs in as a new
            // user on this device.
            if (phone.Screen != "LoginActivity")
            {
                phone.ToMainAsCampo1();
                phone.Do("menu mnuLogOut", "button negative");
            }
            // A new user's first start of Main syncs: the server reports the user inactive, and the
            // dialog's button logs out and closes the app. The flag stays until a login.
            string inactive = "message \"" + phone.ResString(Resource.String.inactiveuser) + "\"";
            // baja1 is the seed's inactive user. The sync on Main's first start reports it, and
            // the dialog appears.
            Assert.Contains(inactive, phone.LogIn("baja1", "baja123"));
            Assert.True(AppPreferences.Instance.IsUserInactive);
            phone.Do("button positive");
            Assert.False(Cls_Login.IsLogged);
            Assert.Null(phone.Screen);
            phone.Do("launch");
            Assert.Equal("LoginActivity", phone.Screen);
            // The inactive flag survives a relaunch, and only a later login clears it.
            Assert.True(AppPreferences.Instance.IsUserInactive);

            phone.LogIn("campo1", "campo123");
            Assert.Equal("MainActivity", phone.Screen);
            Assert.False(AppPreferences.Instance.IsUserInactive);
        }

        [Fact]
        public void S95_DayIsInitializedOnlyByAnOperationStartedTodayAndStillOpen()
        {
            const string key = "GKMobileCurrentOperation";
            // The key's current state is saved so the finally block can put it back, including its
            // absence.
            bool had = Prefs.Contains(key);
            int kept = Prefs.GetInt(key, 0);
            // Each row differs from "today" in one way: the start date (yesterday) or the status
            // (Finalizada).
            Operacion today = new Operacion { cuadrilla_id = 1, user_id = 7, fecha_inicio = DateTime.Now.ToStandardFormat(), estatus = (int)Operacion.Status.Iniciada };
            Operacion yesterday = new Operacion { cuadrilla_id = 1, user_id = 7, fecha_inicio = DateTime.Now.AddDays(-1).ToStandardFormat(), estatus = (int)Operacion.Status.Iniciada };
            Operacion ended = new Operacion { cuadrilla_id = 1, user_id = 7, fecha_inicio = DateTime.Now.ToStandardFormat(), estatus = (int)Operacion.Status.Finalizada };
            Operacion[] rows = { today, yesterday, ended };
            foreach (Operacion row in rows)
            {
                Repository.Instance.Connection.InsertAsync(row).Wait();
            }
            Func<int?, int?> dayWith = id =>
            {
                if (id == null)
                {
                    AppPreferences.Instance.Editor.Remove(key).Apply();
                }
                else
                {
                    AppPreferences.Instance.Editor.PutInt(key, id.Value).Apply();
                }
                return App.Current.IsDayInitialized()?.operacion_id;
            };
            try
            {
                Assert.Equal(today.operacion_id, dayWith(today.operacion_id));
                Assert.Null(dayWith(yesterday.operacion_id));
                Assert.Null(dayWith(ended.operacion_id));
                // -1 matches no operation, so a key pointing nowhere also gives no open day.
                Assert.Null(dayWith(-1));
                Assert.Null(dayWith(null));
            }
            finally
            {
                foreach (Operacion row in rows)
                {
                    Repository.Instance.Connection.DeleteAsync(row).Wait();
                }
                // Puts back the saved id, or removes the key if it was absent.
                dayWith(had ? kept : (int?)null);
            }
        }

        [Fact]
        public void S96_StartWithAMonitorSampleOlderThanFiveMinutesWritesACheckpointAndArmsTheMonitor()
        {
            // The start's last step, as SiProVen.OnCreate runs it.
            MethodInfo consolidate = typeof(App).GetMethod("ConsolidateMonitor", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string, int> count = where => Repository.Instance.Connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM monitor WHERE " + where).Result;
            // IFNULL gives 0 on an empty table. Rows with a larger id are only the ones this test
            // adds, and the finally block deletes only those.
            int before = Repository.Instance.Connection.ExecuteScalarAsync<int>("SELECT IFNULL(MAX(monitor_id), 0) FROM monitor").Result;
            string newer = "monitor_id > " + before;
            try
            {
                // The monitor is stopped first, so the armed state afterwards shows only what
                // ConsolidateMonitor did.
                MonitorJob.Stop(true);
                Repository.Instance.Connection.InsertAsync(new Monitor { fecha = DateTime.Now.AddMinutes(-4).ToStandardFormat(), tipoevento = (int)Monitor.Type.Monitoreo }).Wait();
                AndroidPhone.Run(() => consolidate.Invoke(App.Current, null));
                AndroidPhone.WaitIdle();
                // Four minutes is within the limit: the inserted sample is the only new row, and
                // no checkpoint is written.
                Assert.Equal(1, count(newer));
                Assert.False(MonitorArmed);

                // One second of slack, so a checkpoint stamped in the same second still counts as
                // after the start.
                DateTime start = DateTime.Now.AddSeconds(-1);
                Repository.Instance.Connection.InsertAsync(new Monitor { fecha = DateTime.Now.AddMinutes(-6).ToStandardFormat(), tipoevento = (int)Monitor.Type.Monitoreo }).Wait();
                AndroidPhone.Run(() => consolidate.Invoke(App.Current, null));
                AndroidPhone.WaitIdle();
                // The two inserted samples make 2. Anything above that is what consolidation wrote
                // for the six-minute sample.
                Assert.True(count(newer) > 2);
                Assert.True(MonitorArmed);
                Assert.True(AlarmHelper.GetLastCheckPointDate(Configuracion.EnumConfiguracion.MonitorAlarm) >= start);
            }
            finally
            {
                Repository.Instance.Connection.ExecuteAsync("DELETE FROM monitor WHERE " + newer).Wait();
            }
        }
    }
}
