using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SiProVen.Shared.Queries;
using SiProven.Droid;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using Xunit;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProven.Tests.Jobs
{
    /// <summary>The Tools screen: start and end the day, sync, forced upload, database upload.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// actividad_server_id is fixed at 0 and completed at 1; parameters run id, crew, point of
        /// sale, status, sync, autorizada, planned date, final date.
        /// </summary>
        private const string Activity = "INSERT INTO actividad (actividad_id, actividad_server_id, cuadrilla_id, punto_venta_id, status, sync, autorizada, completed, fecha_planeada, fecha_real_final) VALUES (?, 0, ?, ?, ?, ?, ?, 1, ?, ?)";

        /// <summary>
        /// Same text format as the stored dates, so the cleaner's date('now', '-1 month')
        /// comparison works on these rows.
        /// </summary>
        private static string Ago(int days) => DateTime.Now.AddDays(-days).ToString("yyyy-MM-ddTHH:mm:ss");

        [Fact]
        public void S20_SyncAsksThenShowsTheDebugReportOfEachStep()
        {
            phone.OpenTools();
            Assert.Equal("ToolsActivity", phone.Screen);
            Assert.Contains("¿Enviar y descargar toda la información ahora?", phone.Do("tap ivSync"));
            string text = phone.Do("button positive", "wait 1");
            Assert.Contains("POST /mobile/GetActividades", text);
            Assert.Contains("::SUBIDA::", text);
            Assert.Contains("::DESCARGA::", text);
            Assert.Contains("CheckIns: Correcto", text);
            Assert.Contains("Catalogos: Correcto", text);
            phone.Do("button positive");
            // Authorization 4 for 1005 comes from the download step.
            Assert.True(PhoneFixture.Scalar<int>("SELECT COUNT(*) FROM actividad WHERE actividad_id = 1005 AND autorizada = 4") == 1);
        }

        [Fact]
        public void S21_ForcedUploadSendsTheMarkedActivityThenSelectAllAndBackUnmark()
        {
            // These tests share the screen left by the one before; Tools is opened only if it is
            // not showing.
            if (phone.Screen != "ToolsActivity")
            {
                phone.OpenTools();
            }
            string list = phone.Do("tap ivUploadData");
            Assert.Contains("[ForzeSyncActivity]", list);
            Assert.Contains("Av. Constitución 100", list);
            // The search filters the list and restoring the text brings the row back.
            Assert.DoesNotContain("Av. Constitución 100", phone.Do("type search_src_text zzz"));
            Assert.Contains("Av. Constitución 100", phone.Do("type search_src_text Constitución"));
            Assert.Contains("buttonSyncForce Button \"Sincronizar actividades\"", phone.Do("item recycler 1"));
            string confirm = phone.Do("tap buttonSyncForce");
            Assert.Contains("¿Enviar al servidor las actividades seleccionadas?", confirm);
            string text = phone.Do("button positive", "wait 1");
            // Placeholders in the dialog and result must be filled in.
            Assert.DoesNotContain("{0}", confirm + text);
            Assert.Contains("POST /mobile/SetCheckIn user=7 actividades=1", text);
            Assert.Contains("::SUBIDA::", text);
            Assert.Contains("\"actividad_id\": 1005", phone.ServerState);
            // The list reloaded unmarked; select all marks every row, Back unmarks them and stays.
            Assert.Contains("buttonSyncForce Button \"Sincronizar\" disabled", phone.Do("button positive"));
            string all = phone.Do("check MarkerAll");
            Assert.Contains("[1] [x]", all);
            Assert.Contains("buttonSyncForce Button \"Sincronizar actividades\"", all);
            string back = phone.Do("back");
            Assert.Contains("[1] [ ]", back);
            Assert.Contains("buttonSyncForce Button \"Sincronizar\" disabled", back);
            Assert.DoesNotContain("options menu", back);
            Assert.Equal("ForzeSyncActivity", phone.Screen);
            phone.Do("back");
            Assert.Equal("ToolsActivity", phone.Screen);
        }

        [Fact]
        public void S22_UploadDatabaseSendsTheFileAndShowsItsSize()
        {
            if (phone.Screen != "ToolsActivity")
            {
                phone.OpenTools();
            }
            Assert.Contains("¿Enviar la base de datos del dispositivo al servidor?", phone.Do("tap ivUploadDatabase"));
            string text = phone.Do("button positive", "wait 1");
            // The database goes up through the photo endpoint with activity -1.
            Assert.Contains("POST /mobile/UploadPhoto user=7 actividad=-1", text);
            Assert.Contains("Base de datos enviada (", text);
            phone.Do("button positive");
            string database = SiProven.Droid.Database.FileAccessHelper.GetLocalFilePath("siproven.db3");
            // The database is moved away to make it missing and moved back in finally, since every
            // later test uses it.
            System.IO.File.Move(database, database + ".away");
            try
            {
                Assert.Contains("toast: No se encontró la base de datos", phone.Do("tap ivUploadDatabase", "button positive"));
            }
            finally
            {
                System.IO.File.Move(database + ".away", database);
            }
        }

        [Fact]
        public void S23_EndDayClosesTheOperationStopsTheDayAndCleans()
        {
            if (phone.Screen != "ToolsActivity")
            {
                phone.OpenTools();
            }
            // A day must be open before it can be ended.
            if (!PhoneFixture.DayOpen)
            {
                phone.Do("location on", "gps 25.67 -100.31", "tap ivStartDay");
            }
            int operation = AppPreferences.Instance.Preferences.GetInt("GKMobileCurrentOperation", 0);
            // An old synced finished row that ending the day must clean away.
            PhoneFixture.Sql(Activity, 990001, 1, null, 1, 1, 4, "2026-01-01", Ago(70));
            Assert.Contains("¿Finalizar el día? Se enviará la información pendiente.", phone.Do("tap ivFinishDay"));
            string text = phone.Do("button positive", "wait 2");
            Assert.Contains("POST /mobile/SetMonitor", text);
            Assert.Contains("\"Iniciar día\"", text);
            Assert.Contains("\"Finalizar día\" disabled", text);
            // Status 2 with an end date marks the day's operation closed.
            Assert.Equal(2, PhoneFixture.Scalar<int>("SELECT estatus FROM operacion WHERE operacion_id = ? AND fecha_fin IS NOT NULL", operation));
            // Type 1 rows are skipped so the newest event row is read.
            Assert.Equal((int)Monitor.Type.FinOperacion, PhoneFixture.Scalar<int>("SELECT tipoevento FROM monitor WHERE tipoevento != 1 ORDER BY monitor_id DESC LIMIT 1"));
            Assert.False(PhoneFixture.Pref("GKMobileCurrentOperation"));
            Assert.False(PhoneFixture.SyncAlarmArmed);
            Assert.False(AppPreferences.Instance.Preferences.GetBoolean("_RequestingLocationUpdates", true));
            Assert.Equal(0, PhoneFixture.Scalar<int>("SELECT COUNT(*) FROM actividad WHERE actividad_id = 990001"));
        }

        [Fact]
        public async Task S24_CleanerTakesOnlySyncedWorkFinishedAMonthAgoThatIsNotCurrent()
        {
            int previous = ActividadActualHelper.GetCurrentActivity();
            // 990011 is synced and finished 70 days ago, so it is removed; 990012 is unsynced,
            // 990013 finished only 10 days ago, and 990014 is made current, so all three stay.
            PhoneFixture.Sql(Activity, 990011, 1, null, 1, 1, 4, "2026-01-01", Ago(70));
            PhoneFixture.Sql(Activity, 990012, 1, null, 1, 0, 4, "2026-01-01", Ago(70));
            PhoneFixture.Sql(Activity, 990013, 1, null, 1, 1, 4, "2026-01-01", Ago(10));
            PhoneFixture.Sql(Activity, 990014, 1, null, 1, 1, 4, "2026-01-01", Ago(70));
            // The 95-day sample is older than a month and goes; today's stays.
            PhoneFixture.Sql("INSERT INTO monitor (fecha, tipoevento, sync) VALUES (?, 1, 1), (?, 1, 1)", Ago(95), Ago(0));
            // Only rows already sent (sync 1) are cleaned; the unsent copy stays.
            PhoneFixture.Sql("INSERT INTO errors (codigo, mensaje, sync) VALUES (1, 'S24', 1), (1, 'S24', 0)");
            PhoneFixture.Sql("INSERT INTO pendings (imagen_id, sync) VALUES (990001, 1), (990002, 0)");
            try
            {
                await ActividadActualHelper.SetCurrentActivity(990014);
                await GKCleaner.Execute();
                List<int> kept = await ToolsDb().QueryScalarsAsync<int>("SELECT actividad_id FROM actividad WHERE actividad_id BETWEEN 990011 AND 990014 ORDER BY actividad_id");
                Assert.Equal(new[] { 990012, 990013, 990014 }, kept);
                Assert.Equal(0, PhoneFixture.Scalar<int>("SELECT COUNT(*) FROM monitor WHERE date(fecha) < date('now', '-1 month')"));
                Assert.Equal(1, PhoneFixture.Scalar<int>("SELECT COUNT(*) FROM monitor WHERE fecha = ?", Ago(0)));
                Assert.Equal(new[] { 0 }, await ToolsDb().QueryScalarsAsync<int>("SELECT sync FROM errors WHERE mensaje = 'S24'"));
                Assert.Equal(new[] { 990002 }, await ToolsDb().QueryScalarsAsync<int>("SELECT imagen_id FROM pendings WHERE imagen_id >= 990001"));
            }
            finally
            {
                RestoreCurrent(previous);
                PhoneFixture.Sql("DELETE FROM actividad WHERE actividad_id BETWEEN 990011 AND 990014");
                PhoneFixture.Sql("DELETE FROM errors WHERE mensaje = 'S24'");
                PhoneFixture.Sql("DELETE FROM pendings WHERE imagen_id >= 990001");
            }
        }

        [Fact]
        public async Task S25_ForcedListIsTheCrewsActiveForcedWorkButNotTheCurrentActivity()
        {
            int previous = ActividadActualHelper.GetCurrentActivity();
            // Crew 99 is inserted so 990022 differs from 990021 only in its crew.
            PhoneFixture.Sql("INSERT INTO cuadrilla (cuadrilla_id, nombre) VALUES (99, 'S25')");
            // Only 990021 qualifies: 990022 is another crew, 990023 is not authorized and has no
            // end date, 990024 has status 0, and 990025 is made the current activity.
            PhoneFixture.Sql(Activity, 990021, 1, 1, 1, 0, 4, "2026-01-01", Ago(3));
            PhoneFixture.Sql(Activity, 990022, 99, 1, 1, 0, 4, "2026-01-01", Ago(3));
            PhoneFixture.Sql(Activity, 990023, 1, 1, 1, 0, 0, "2026-01-01", null);
            PhoneFixture.Sql(Activity, 990024, 1, 1, 0, 0, 4, "2026-01-01", Ago(3));
            PhoneFixture.Sql(Activity, 990025, 1, 1, 1, 0, 4, "2026-01-01", Ago(3));
            try
            {
                await ActividadActualHelper.SetCurrentActivity(990025);
                List<int> listed = (await ForzeSyncActivity.Get()).OfType<ActividadListado>().Select(a => a.actividad_id).Where(id => id >= 990021).ToList();
                Assert.Equal(new[] { 990021 }, listed);
            }
            finally
            {
                RestoreCurrent(previous);
                PhoneFixture.Sql("DELETE FROM actividad WHERE actividad_id BETWEEN 990021 AND 990025");
                PhoneFixture.Sql("DELETE FROM cuadrilla WHERE cuadrilla_id = 99");
            }
        }

        [Fact]
        public void S26_ForcedUploadSelectsALocalActivityByItsServerId()
        {
            phone.OpenTools();
            PhoneFixture.Sql("INSERT INTO actividad (actividad_id, actividad_server_id, is_local, cuadrilla_id, punto_venta_id, status, sync, autorizada, completed, fecha_planeada, fecha_real_inicio, latitude_check_in, longitude_check_in) VALUES (990031, 1005, 1, 1, 1, 1, 1, 4, 1, ?, ?, 25.6714, -100.309)",
                DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"), Ago(2));
            try
            {
                Assert.Contains("[3] [ ]", phone.Do("tap ivUploadData"));
                phone.Do("item recycler 1", "tap buttonSyncForce");
                // Both rows whose key is 1005 go: the local one (server id 1005) and the downloaded 1005.
                Assert.Contains("POST /mobile/SetCheckIn user=7 actividades=2", phone.Do("button positive", "wait 1"));
                phone.Do("button positive", "back", "back");
            }
            finally
            {
                PhoneFixture.Sql("DELETE FROM actividad WHERE actividad_id = 990031");
            }
        }

        [Fact]
        public void S27_WithoutDebugToolsHasNoUploadToolsAndSyncEndsInAToast()
        {
            // Debug mode is off for this test only and turned back on in finally.
            AppPreferences.Instance.Editor.PutBoolean("_DebugMode", false).Apply();
            // Counts the quoted address, one per list row at that point of sale.
            Func<string, int> valle = screen => System.Text.RegularExpressions.Regex.Matches(screen, "\"Av. Eloy Cavazos 2500\"").Count;
            phone.ToMain("campo1", "campo123");
            int shown = valle(phone.ShowList("rdoIsPDV", "rdoAllPDVs", DateTime.Today));
            // Added after the count, so only a reload of Main can show it.
            PhoneFixture.Sql("INSERT INTO actividad (actividad_id, cliente_id, punto_venta_id, cuadrilla_id, servicio_id, status, is_tarea, autorizada, fecha_planeada) VALUES (990041, 1, 2, 1, 1, 1, 0, 0, ?)", DateTime.Today.ToString("yyyy-MM-dd"));
            string main;
            try
            {
                string tools = phone.OpenTools();
                Assert.Contains("\"Sincronizar\"", tools);
                Assert.DoesNotContain("Forzar subida", tools);
                Assert.DoesNotContain("Subir base de datos", tools);
                phone.Do("tap ivSync");
                string text = phone.Do("button positive", "wait 1");
                Assert.Contains("toast: Sincronización correcta", text);
                Assert.DoesNotContain("::SUBIDA::", text);
            }
            finally
            {
                AppPreferences.Instance.Editor.PutBoolean("_DebugMode", true).Apply();
                main = phone.Do("back");
                PhoneFixture.Sql("DELETE FROM actividad WHERE actividad_id = 990041");
            }
            // Result.Ok: Main reloads its list, which now holds the visit added meanwhile.
            Assert.Equal(shown + 1, valle(main));
        }

        [Fact]
        public void S29_StartDayNeedsHighAccuracyThenOpensTheDayAndLeavesMainStarted()
        {
            if (phone.Screen != "ToolsActivity")
            {
                phone.OpenTools();
            }
            // The day must be closed here, as the end-of-day test leaves it.
            Assert.False(PhoneFixture.DayOpen);
            phone.Do("location off");
            Assert.Contains("Ubicación desactivada", phone.Do("tap ivStartDay"));
            // Dismissing and turning location on with a fix still leaves the day closed until the
            // next tap.
            phone.Do("button negative", "location on", "gps 25.67 -100.31");
            Assert.False(PhoneFixture.DayOpen);
            string text = phone.Do("tap ivStartDay");
            Assert.Contains("toast: Día iniciado", text);
            Assert.Contains("\"Iniciar día\" disabled", text);
            // Carriage returns are dropped so "Finalizar día" is seen with no "disabled" after it.
            Assert.Contains("\"Finalizar día\"\n", text.Replace("\r", string.Empty));
            Assert.Contains("ivStartDay is disabled", phone.Do("tap ivStartDay"));
            int operation = AppPreferences.Instance.Preferences.GetInt("GKMobileCurrentOperation", 0);
            Assert.Equal(1, PhoneFixture.Scalar<int>("SELECT estatus FROM operacion WHERE operacion_id = ? AND cuadrilla_id = 1 AND user_id = 7", operation));
            Assert.Equal((int)Monitor.Type.InicioOperacion, PhoneFixture.Scalar<int>("SELECT tipoevento FROM monitor WHERE tipoevento != 1 ORDER BY monitor_id DESC LIMIT 1"));
            Assert.True(PhoneFixture.SyncAlarmArmed);
            Assert.True(AppPreferences.Instance.Preferences.GetBoolean("_RequestingLocationUpdates", false));
            Assert.Contains("imgLogo ImageView image res:" + Resource.Mipmap.ic_logo_large, phone.Do("back"));
            Assert.Equal("MainActivity", phone.Screen);
        }

        private static SQLite.SQLiteAsyncConnection ToolsDb() => SiProven.Droid.Database.Repository.Instance.Connection;

        private static void RestoreCurrent(int previous)
        {
            // -1 means no current activity was set, so it is removed rather than set.
            if (previous == -1)
            {
                ActividadActualHelper.RemoveCurrentActivity().Wait();
            }
            else
            {
                ActividadActualHelper.SetCurrentActivity(previous).Wait();
            }
        }
    }
}
