using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.StandIn;
using SiProven.Droid;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProVen.Shared.Requests;
using Xunit;

namespace SiProven.Tests.Jobs
{
    public partial class JobTests
    {
        /// <summary>
        /// Read once for the whole class, so every test and every Row or date string compares
        /// against the same day.
        /// </summary>
        private static readonly DateTime Today = DateTime.Now.Date;

        /// <summary>
        /// Builds the three quoted cells of a list row as the screen dump prints them, so Contains
        /// checks that title, kind and address sit next to each other in that order, e.g. Row("A",
        /// "B", "C") gives "A" "B" "C" with each value quoted.
        /// </summary>
        private static string Row(string title, string kind, string address)
        {
            return "\"" + title + "\" \"" + kind + "\" \"" + address + "\"";
        }

        [Fact]
        public async Task S10_MainStartUpGeneratesTheAccessRunsTheFirstSyncAndListsTheVisits()
        {
            phone.ToMain("campo1", "campo123");
            Assert.NotNull(await phone.Db.FindAsync<Acceso>("campo1"));
            // Only rows with is_local == 0 are counted, so visits and tasks created on the phone
            // by other tests do not change the 8 rows the first sync brings.
            Assert.Equal(8, (await phone.Db.Table<Actividad>().Where(a => a.is_local == 0).CountAsync()));
            string screen = phone.ScreenNow;
            Assert.Contains("tvUserName TextView \"Integrante • (1) Cuadrilla Norte\"", screen);
            Assert.Contains(Row("Mini Sur - Chapultepec", "Inventario", "Av. Chapultepec 480"), screen);
            // The date bar shows the chosen day, which starts as today, in dd/MM/yyyy.
            Assert.Contains("\"" + Today.ToString("dd/MM/yyyy") + "\"", screen);
        }

        [Fact]
        public async Task S11_TheListSwitchesKindFilterAndDayAndShowsTheEmptyState()
        {
            phone.ToMain("campo1", "campo123");
            string tasks = phone.ShowList("rdoIsTarea", "rdoPDVsSchedule", Today);
            Assert.Contains("\"Reabastecer refresco\"", tasks);
            Assert.Contains("\"Retirar caducados\"", tasks);
            Assert.DoesNotContain("\"Inventario\"", tasks);

            // The task list of the planned filter starts at the chosen day.
            string next = phone.Do("tap btnAddDate");
            Assert.Contains("tvCurrentDate TextView \"" + Today.AddDays(1).ToString("dd/MM/yyyy") + "\"", next);
            // This task is planned only for today, so one day forward drops it while the later
            // task stays.
            Assert.DoesNotContain("\"Reabastecer refresco\"", next);
            Assert.Contains("\"Retirar caducados\"", next);
            string back = phone.Do("tap btnSubDate");
            Assert.Contains("\"Reabastecer refresco\"", back);

            // Thirty days ahead no task is planned, which brings up the empty state with its
            // refresh action.
            string empty = phone.Do("tap tvCurrentDate", "set datePicker " + Today.AddDays(30).ToString("yyyy-MM-dd"), "button positive");
            Assert.Contains("empty_title TextView \"No hay tareas para mostrar\"", empty);
            Assert.Contains("empty_action Button \"Actualizar\"", empty);
            // The action's result and the screen after it are joined, so the empty title may show
            // in either one.
            Assert.Contains("empty_title", phone.Do("tap empty_action") + phone.ScreenNow);

            // Unreported visits: past days only, without the forced (reported) one; no date bar.
            string unreported = phone.ShowList("rdoIsPDV", "rdoUnreportedPDV", Today);
            Assert.DoesNotContain("cntDateFilter", unreported);
            Assert.Contains("\"" + Today.AddDays(-1).ToString("dd/MM/yyyy") + "\"", unreported);
            Assert.Contains(Row("Super Norte - Valle", "Auditoría de anaquel", "Av. Eloy Cavazos 2500"), unreported);
            Assert.DoesNotContain("Mini Sur", unreported);

            // The reported visit shows the check mark and the cloud of a synced row.
            string planned = phone.ShowList("rdoIsPDV", "rdoPDVsSchedule", Today);
            // The check mark has to come before the row and the upload cloud after it.
            Assert.Contains("image res:" + Resource.Drawable.check + " " + Row("Super Norte - Centro", "Auditoría de anaquel", "Av. Constitución 100")
                + " image res:" + Resource.Drawable.ic_cloud_upload_24, planned);
            // The planned filter also lists later days, so a row two days ahead appears too.
            Assert.Contains("\"" + Today.AddDays(2).ToString("dd/MM/yyyy") + "\"", planned);
            phone.Do("refresh refresher");
            string refreshed = phone.ScreenNow;
            Assert.Contains("\"Mini Sur - Chapultepec\"", refreshed);
            // After a refresh the spinner has to be stopped, or the list would stay in the
            // refreshing state.
            Assert.False(Phone.Run(() => phone.Main.FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.refresher).Refreshing));
        }

        [Fact]
        public async Task S12_SearchFiltersTheRowsByEveryWordTyped()
        {
            phone.ToMain("campo1", "campo123");
            string today = phone.ShowList("rdoIsPDV", "rdoPDVsSchedule", Today);
            // The planned filter for today offers no search action and shows no search bar.
            Assert.DoesNotContain("action_search", today);
            Assert.DoesNotContain("Buscar |", today);

            // Search is opened on the all filter, where the action is offered.
            phone.ShowList("rdoIsPDV", "rdoAllPDVs", Today);
            string open = phone.Do("menu action_search");
            Assert.Contains("search_src_text SearchAutoComplete hint \"Buscar\"", open);
            // Every word has to match, without regard to case, and the words may match different
            // fields: "valle" the title, "ELOY" the address.
            string found = phone.Do("type search_src_text valle ELOY");
            Assert.Contains("\"Super Norte - Valle\"", found);
            Assert.DoesNotContain("\"Super Norte - Centro\"", found);
            Assert.DoesNotContain("\"Mini Sur - Chapultepec\"", found);
            // A state name matches too, so the search reaches that field as well.
            string byState = phone.Do("type search_src_text jalisco");
            Assert.Contains("\"Mini Sur - Chapultepec\"", byState);
            Assert.DoesNotContain("\"Super Norte", byState);
            // Typing nothing brings every row back.
            string cleared = phone.Do("type search_src_text");
            Assert.Contains("\"Super Norte - Centro\"", cleared);
            Assert.Contains("\"Mini Sur - Chapultepec\"", cleared);
            // A filter with no text at all (null) resets the list as the empty text does.
            phone.Do("type search_src_text jalisco");
            var list = (Android.Support.V7.Widget.RecyclerView)Phone.CurrentActivity.FindViewById(Resource.Id.recycler);
            // Calls the adapter's filter directly, because the search box cannot send a null text.
            Phone.Run(() => ((SiProven.Droid.Adapter.ActivityAdapter)list.GetAdapter()).Filter.InvokeFilter((string)null));
            Assert.Contains("\"Super Norte - Centro\"", phone.ScreenNow);

            // On another day of the planned filter the hint names that day.
            phone.ShowList("rdoIsPDV", "rdoPDVsSchedule", Today.AddDays(-1));
            Assert.Contains("hint \"Buscar en " + Today.AddDays(-1).ToString("dd/MM/yyyy") + "\"", phone.Do("menu action_search"));
        }

        [Fact]
        public async Task S13_DrawerShowsTheProfileAndOpensToolsAndTheCurrentActivity()
        {
            phone.ToMain("campo1", "campo123");
            string screen = phone.ScreenNow;
            Assert.Contains("tvLastName TextView \"Juan Pérez • campo1\"", screen);
            // The version label is drawn disabled.
            Assert.Contains("Versión 1.0 (disabled)", screen);
            Assert.Contains("imgUser ImageView image res:" + Resource.Mipmap.Person, screen);

            phone.Do("menu home");
            // The home action opens the drawer from the start edge, and back closes it without
            // leaving MainActivity.
            Assert.True(Phone.Run(() => phone.Main.FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.cntMainPDV).IsDrawerOpen(Android.Support.V4.Widget.GravityCompat.Start)));
            phone.Do("back");
            Assert.Equal("MainActivity", phone.Screen);

            phone.Do("menu mnuSettings");
            Assert.Equal("ToolsActivity", phone.Screen);
            // After coming back from Tools, tapping the logo opens Tools again.
            phone.Do("back", "tap imgLogo");
            Assert.Equal("ToolsActivity", phone.Screen);
            phone.Do("back");

            // No current activity: nothing opens. With one, the check-in screen opens on it.
            phone.Do("menu mnuLastActivity");
            Assert.Equal("MainActivity", phone.Screen);
            // Visit 1003 becomes the current activity. The finally block removes it, so later
            // tests start with none.
            await ActividadActualHelper.SetCurrentActivity(1003);
            try
            {
                // The list has to be refreshed before it draws the location pin on the current
                // visit.
                phone.Do("refresh refresher");
                string pin = phone.ScreenNow;
                Assert.Contains("image res:" + Resource.Drawable.baseline_location_on_24 + " " + Row("Mini Sur - Chapultepec", "Inventario", "Av. Chapultepec 480"), pin);
                string checkIn = phone.Do("menu mnuLastActivity");
                Assert.Equal("CheckInActivity", phone.Screen);
                Assert.Contains("\"Mini Sur\"", checkIn);
            }
            finally
            {
                await ActividadActualHelper.RemoveCurrentActivity();
                phone.ToMain("campo1", "campo123");
            }
        }

        /// <summary>
        /// Skips date headers and phone-made rows, so these lists hold only the synced ids and do
        /// not change with what other tests add.
        /// </summary>
        private static async Task<List<int>> Ids(MainActivity.FilterStatus status, bool isTarea, DateTime day)
        {
            return (await MainActivity.Get(day, status, isTarea)).OfType<ActividadListado>().Where(a => a.is_local == 0).Select(a => a.actividad_id).ToList();
        }

        [Fact]
        public async Task S14_ActivityTaskListSelectsByFilterAndKind()
        {
            // Visits: planned takes every day, newest first; unreported the past days not yet
            // reported; all only the chosen day. Tasks: planned and unreported from the chosen day
            // on, all from today on.
            List<int> planned = await Ids(MainActivity.FilterStatus.Planeada, false, Today.AddDays(5));
            // 1006 has to come first and 1004, 1005 last. The three in between are sorted before
            // the compare, so their order among themselves is not checked.
            Assert.Equal(new[] { 1006, 1001, 1002, 1003, 1004, 1005 }, planned.Take(1).Concat(planned.Skip(1).Take(3).OrderBy(i => i)).Concat(planned.Skip(4)));
            Assert.Equal(new[] { 1004 }, await Ids(MainActivity.FilterStatus.NoReportada, false, Today));
            Assert.Equal(new[] { 1001, 1002, 1003 }, (await Ids(MainActivity.FilterStatus.Todas, false, Today)).OrderBy(i => i));
            // The all filter for visits takes only the chosen day, and nothing is planned
            // tomorrow.
            Assert.Empty(await Ids(MainActivity.FilterStatus.Todas, false, Today.AddDays(1)));
            Assert.Equal(new[] { 1008, 1007 }, await Ids(MainActivity.FilterStatus.Planeada, true, Today));
            Assert.Equal(new[] { 1008 }, await Ids(MainActivity.FilterStatus.Planeada, true, Today.AddDays(1)));
            // Unreported tasks run from the chosen day on, so yesterday includes both tasks.
            Assert.Equal(new[] { 1008, 1007 }, await Ids(MainActivity.FilterStatus.NoReportada, true, Today.AddDays(-1)));
            Assert.Equal(new[] { 1007, 1008 }, (await Ids(MainActivity.FilterStatus.Todas, true, Today.AddDays(5))).OrderBy(i => i));
            // No kind filter: both kinds, under the visits' rules.
            Assert.Contains(1001, (await MainActivity.Get(Today, MainActivity.FilterStatus.Todas, null)).OfType<ActividadListado>().Select(a => a.actividad_id));
            Assert.Contains(1004, (await MainActivity.Get(Today, MainActivity.FilterStatus.NoReportada, null)).OfType<ActividadListado>().Select(a => a.actividad_id));

            // Grouped lists start each day with its header; the all filter is flat.
            List<QueryResult> grouped = await MainActivity.Get(Today, MainActivity.FilterStatus.Planeada, false);
            // Newest first: the grouped list opens with the header of the day two days ahead.
            Assert.Equal(Today.AddDays(2).ToString("dd/MM/yyyy"), Assert.IsType<DateHeader>(grouped[0]).Time);
            Assert.DoesNotContain(await MainActivity.Get(Today, MainActivity.FilterStatus.Todas, false), r => r is DateHeader);
        }

        [Fact]
        public async Task S15_StartUpMarksAuthorisedActivitiesCompleted()
        {
            phone.ToMain("campo1", "campo123");
            // Clears the flag first, so only the check can set it again. 1005 is expected back at
            // 1, and 1004 has to stay at 0.
            await phone.Db.ExecuteAsync("UPDATE actividad SET completed = 0 WHERE actividad_id = 1005");
            await Phone.Run(() => phone.Main.CompleteActivitiesSecureCheck());
            Assert.Equal(1, (await phone.Db.FindAsync<Actividad>(1005)).completed);
            Assert.Equal(0, (await phone.Db.FindAsync<Actividad>(1004)).completed);
        }

        [Fact]
        public async Task S16_GetUniqueIdIsTheLargestIdPlus150000AndSkipsUsedOnes()
        {
            int max = await phone.Db.ExecuteScalarAsync<int>("SELECT MAX(actividad_id) FROM actividad");
            // The id is the largest actividad_id plus 150000. With a maximum of 1008 that gives
            // 151008, and 301008 once 151008 is taken in proceso_actividad.
            Assert.Equal(max + 150000, await Repository.Instance.GetUniqueId());
            var used = new ProcesoActividad { actividad_id = max + 150000, proceso_id = 1 };
            await phone.Db.InsertAsync(used);
            try
            {
                Assert.Equal(max + 300000, await Repository.Instance.GetUniqueId());
            }
            finally
            {
                // Removing the row frees the id again for the other tests.
                await phone.Db.DeleteAsync(used);
            }
        }

        [Fact]
        public async Task S17_AddVisitNeedsAnOpenDayThenCreatesALocalVisitThatSyncSends()
        {
            phone.ToMain("campo1", "campo123");
            phone.ShowList("rdoIsPDV", "rdoPDVsSchedule", Today);
            // An earlier test may already have started the day. Only when it has not is the day
            // started from Tools, with a GPS fix before tapping the first item.
            if (!phone.DayStarted)
            {
                string dialog = phone.Do("menu mnuAddTask");
                Assert.Contains("dialog AlertDialog \"Día no iniciado\"", dialog);
                phone.Do("button positive");
                Assert.Equal("ToolsActivity", phone.Screen);
                Assert.Contains("toast: Día iniciado", phone.Do("gps 25.6714 -100.309", "item recycler 0", "wait 1"));
                phone.Do("back");
            }
            Assert.True(phone.DayStarted);

            string list = phone.Do("menu mnuAddTask");
            Assert.Equal("PDVList", phone.Screen);
            Assert.Contains("\"Valle\" \"Super Norte\"", list);
            string found = phone.Do("type search_src_text chapultepec");
            Assert.DoesNotContain("\"Valle\"", found);
            string services = phone.Do("item recycler 0");
            Assert.Contains("dialog AlertDialog \"Chapultepec - Mini Sur\"", services);
            string added = phone.Do("choose 0", "button positive");
            Assert.Contains("toast: Visita agregada", added);
            Assert.Equal("MainActivity", phone.Screen);

            Actividad local = await phone.Db.Table<Actividad>().Where(a => a.is_local == 1 && a.is_tarea == 0).FirstOrDefaultAsync();
            Assert.NotNull(local);
            // The point of sale chosen from the list.
            Assert.Equal(3, local.punto_venta_id);
            Assert.Equal(Today.ToString("yyyy-MM-dd"), local.fecha_planeada);
            // A pending SetActivityRequest keyed by the local id is what queues the visit for
            // upload.
            Assert.NotNull(await phone.Db.FindAsync<SetActivityRequest>(local.actividad_id));
            // Mini Sur shows twice today: once for the synced visit and once for the new local
            // one.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(added, "\"Mini Sur - Chapultepec\"").Count);

            // The third Tools item runs a sync. Once the visit is sent it has a server id, and its
            // pending request row is gone.
            phone.Do("tap imgLogo", "item recycler 2", "button positive", "wait 3");
            Assert.NotEqual(0, (await phone.Db.FindAsync<Actividad>(local.actividad_id)).actividad_server_id);
            Assert.Null(await phone.Db.FindAsync<SetActivityRequest>(local.actividad_id));
            phone.ToMain("campo1", "campo123");
        }

        [Fact]
        public async Task S18_SupervisorSeesCrewsWithoutSearchAndCreatesATask()
        {
            phone.ToMain("campo1", "campo123");
            string login = phone.SwitchUser("super1", "super123");
            Assert.Equal("MainActivity", phone.Screen);
            Assert.Contains("tvUserName TextView \"Supervisor • (1) Cuadrilla Norte\"", login);
            string all = phone.ShowList("rdoIsPDV", "rdoAllPDVs", Today);
            Assert.Contains("\"Av. Chapultepec 480\" \"Cuadrilla Norte\"", all);
            // Line endings are normalised so that "\n" right after Agregar shows it is the last
            // item, with no search action for a supervisor.
            Assert.Contains("options menu: Agregar\n", all.Replace("\r", ""));

            phone.ShowList("rdoIsTarea", "rdoPDVsSchedule", Today);
            string form = phone.Do("menu mnuAddTask");
            Assert.Equal("NewTarea", phone.Screen);
            Assert.Contains("tvTareaFecha TextView \"" + Today.ToString("dd/MM/yyyy") + "\"", form);
            // The second row picks the point of sale, and the date picker moves the task a week
            // ahead.
            phone.Do("type txtTareaNombre Revisar exhibidor", "item recycler 1", "tap tvTareaFecha",
                "set datePicker " + Today.AddDays(7).ToString("yyyy-MM-dd"), "button positive");
            string saved = phone.Do("tap btnTareaGuardar");
            Assert.Contains("toast: Tarea creada", saved);
            Assert.Equal("MainActivity", phone.Screen);
            Assert.Contains(Row("Super Norte - Valle", "Revisar exhibidor", "Av. Eloy Cavazos 2500"), saved);
            Actividad task = await phone.Db.Table<Actividad>().Where(a => a.is_local == 1 && a.is_tarea == 1).FirstOrDefaultAsync();
            Assert.Equal(Today.AddDays(7).ToString("yyyy-MM-dd"), task.fecha_planeada);
            // A task made here carries no service.
            Assert.Null(task.servicio_id);

            phone.SwitchUser("campo1", "campo123");
            Assert.Equal("MainActivity", phone.Screen);
            // The supervisor flag is static, so switching back has to clear it for the tests that
            // follow.
            Assert.False(Cls_Login.IsSupervisor);
        }
    }
}
