using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SiProven.Droid;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Job;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Requests;
using SiProVen.Shared.Status;
using Xunit;
using App = SiProven.Droid.SiProVen;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProven.Tests.Jobs
{
    public partial class JobTests
    {
        private const int SyncVisit = 880001;

        [Fact]
        public void S50_SyncFromToolsDownloadsCataloguesProcessesAndActivities()
        {
            // Waiting for idle first means the tap starts a fresh sync rather than landing in a
            // running one, which does nothing.
            phone.SyncReady();
            phone.SyncIdle();
            string text = phone.Do("tap imgLogo", "item recycler 2", "button positive");
            phone.SyncIdle();
            text += phone.Do("screen");
            Assert.Contains("::DESCARGA::", text);
            Assert.Equal(2, phone.SyncDb.Table<Cliente>().CountAsync().Result);
            Assert.Equal(3, phone.SyncDb.Table<PuntoVenta>().CountAsync().Result);
            Assert.Equal(6, phone.SyncDb.Table<ProcesoPDV>().CountAsync().Result);
            Assert.True(phone.SyncDb.Table<Pregunta>().ToListAsync().Result.All(p => p.Enabled));
            Assert.NotNull(phone.SyncDb.FindAsync<Actividad>(1008).Result);
            // The server keeps one sync date per user and section; 7 is the user id used
            // throughout.
            JObject fechas = (JObject)phone.SyncServerState()["fechas_sync"];
            Assert.NotNull(fechas["7/Catalogos"]);
            Assert.NotNull(fechas["7/Procesos"]);
            Assert.NotNull(fechas["7/Actividades"]);
            phone.Do("button positive", "back");
            Assert.Equal("MainActivity", phone.Screen);
        }

        [Fact]
        public void S51_SyncUploadsDeviceWorkAndMarksItSynced()
        {
            phone.SyncReady();
            string photo = Path.Combine(phone.Folder, "sync-photo.jpg");
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3, 4 });
            SyncAddFinishedLocalVisit(SyncVisit, photo);
            string gone = Path.Combine(phone.Folder, "sync-gone.jpg");
            // No file is ever written at this path, so its upload cannot succeed; such a row ends
            // with sync 2, apart from the 1 of a sent photo.
            phone.SyncDb.InsertAsync(new Imagen { actividad_id = SyncVisit, pregunta_id = -1, proceso_id = -1, imagen_ruta = gone, user_id = 7, is_completa = 1 }).Wait();
            var status = phone.SyncRun();

            Actividad visit = phone.SyncDb.FindAsync<Actividad>(SyncVisit).Result;
            // A visit made on the device gets its server id only from the upload.
            Assert.NotEqual(0, visit.actividad_server_id);
            // The creation request is keyed by the local id and must be deleted once the server
            // has created the visit.
            Assert.Null(phone.SyncDb.FindAsync<SetActivityRequest>(SyncVisit).Result);
            Assert.Equal(1, visit.sync);
            Assert.True(visit.sync_check_in && visit.sync_check_out);
            Assert.All(phone.SyncDb.Table<ProcesoActividad>().Where(p => p.actividad_id == SyncVisit).ToListAsync().Result, p => Assert.Equal(1, p.sync));
            Assert.Equal(0, phone.SyncDb.Table<Monitor>().Where(m => m.sync != 1).CountAsync().Result);
            Assert.Equal(1, phone.SyncDb.Table<Imagen>().Where(i => i.imagen_ruta == photo).FirstAsync().Result.sync);
            Assert.Equal(2, phone.SyncDb.Table<Imagen>().Where(i => i.imagen_ruta == gone).FirstAsync().Result.sync);
            Assert.True(status.Upload.Items.IsSuccess && status.Upload.CheckIns.IsSuccess && status.Upload.CheckOut.IsSuccess);

            JObject server = phone.SyncServerState();
            // The server knows the visit only by its server id, so every lookup below uses it and
            // not SyncVisit.
            int id = visit.actividad_server_id;
            JToken answers = server["respuestas"].First(r => (int)r["datos"]["actividad_id"] == id)["datos"];
            Assert.Equal("Sin novedad", (string)answers["preguntas"].First(p => (int)p["pregunta_id"] == 601)["valor"]);
            Assert.Contains(server["check_ins"], c => (int)c["datos"]["actividad_id"] == id);
            Assert.Contains(server["check_outs"], c => (int)c["datos"]["actividad_id"] == id);
            Assert.Contains(server["procesos"], p => (int)p["actividad_id"] == id && (int)p["proceso_id"] == 6);
            Assert.Contains(server["fotos"], f => (int)f["datos"]["actividad_id"] == id);
        }

        [Fact]
        public void S52_SyncWithTheServerStoppedMarksNothingAndKeepsTheErrorsForLater()
        {
            phone.SyncReady();
            // One monitor sample gives the failing run unsynced monitor work.
            MonitorJob.Tick(App.Current, Monitor.Type.Monitoreo, App.Position);
            string photo = Path.Combine(phone.Folder, "sync-photo-2.jpg");
            File.WriteAllBytes(photo, new byte[] { 5, 6 });
            SyncAddFinishedLocalVisit(SyncVisit + 1, photo);
            int errors = phone.SyncDb.Table<ErrorRequest>().CountAsync().Result;

            var status = phone.SyncWithServerStopped(() => phone.SyncRun());

            Assert.Contains("No se pudo conectar con el servidor", status.Download.InfoCatalogos.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Download.InfoProcesos.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Download.InfoActividades.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Upload.Items.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Upload.CheckIns.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Upload.CheckOut.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Upload.ProcesosActividad.Message);
            Assert.Contains("No se pudo conectar con el servidor", status.Upload.Monitor.Message);
            // The photo step reports counts rather than the connection message: one photo tried,
            // one failed.
            Assert.Equal("0 correctas, 1 con error", status.Upload.Photos.Message);
            Assert.NotEqual(0, phone.SyncDb.Table<Monitor>().Where(m => m.sync != 1).CountAsync().Result);
            Assert.Equal(0, phone.SyncDb.Table<Imagen>().Where(i => i.imagen_ruta == photo && i.sync == 1).CountAsync().Result);
            // The check-in stays unmarked so the next run sends it again.
            Assert.False(phone.SyncDb.FindAsync<Actividad>(SyncVisit + 1).Result.sync_check_in);
            // Requests that fail are stored as ErrorRequest rows, to be sent once the server
            // answers again.
            Assert.True(phone.SyncDb.Table<ErrorRequest>().CountAsync().Result > errors);

            // Back online, a debug user's sync sends the kept errors and the rest.
            phone.SyncRun();
            Assert.Equal(0, phone.SyncDb.Table<ErrorRequest>().Where(e => e.sync == 0).CountAsync().Result);
            // The failed activity download was recorded under the code InfoActividad.
            Assert.Contains(phone.SyncServerState()["errores"], e => (string)e["codigo"] == "InfoActividad");
            Assert.Equal(1, phone.SyncDb.Table<Imagen>().Where(i => i.imagen_ruta == photo).FirstAsync().Result.sync);
            Assert.Equal(1, phone.SyncDb.FindAsync<Actividad>(SyncVisit + 1).Result.sync);
        }

        [Fact]
        public void S53_ServerRequestedForcedUploadStopsOnceTheDataArrived()
        {
            phone.SyncReady();
            Actividad forced = phone.SyncDb.FindAsync<Actividad>(1001).Result;
            // 1001 needs a check-in position to have anything to force up; the update runs only
            // when the position is missing.
            if (forced.latitude_check_in == null)
            {
                phone.SyncDb.ExecuteAsync("UPDATE actividad SET latitude_check_in = 25.67, longitude_check_in = -100.31, fecha_real_inicio = ? WHERE actividad_id = 1001",
                    DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")).Wait();
            }
            SynchronizationService.ForceSync().Wait();
            Assert.Contains(1001, phone.SyncServerState()["forzadas_recibidas"].Select(t => (int)t));
            // A forced upload leaves the row's own sync_check_in flag as it found it.
            Assert.Equal(forced.sync_check_in, phone.SyncDb.FindAsync<Actividad>(1001).Result.sync_check_in);
            UploadStatus second = SynchronizationService.ForceSync().Result;
            // The server already holds 1001's data, so the second forced call has nothing to send
            // and the check-in step does not run at all, leaving CheckIns null rather than a
            // success.
            Assert.Null(second.CheckIns);
        }

        [Fact]
        public void S54_GetDataToUploadSelectsUnsentWorkOfTheCrewOrTheForcedIds()
        {
            phone.SyncReady();
            var rows = new[]
            {
                SyncActivity(880101, a => { a.autorizada = 4; a.completed = 1; }),
                SyncActivity(880102, a => { a.autorizada = 4; a.completed = 1; a.sync = 1; }),
                SyncActivity(880103, a => { a.autorizada = 4; a.completed = 1; a.cuadrilla_id = 2; }),
                SyncActivity(880104, a => { a.is_tarea = 1; }),
                SyncActivity(880105, a => { a.is_tarea = 1; a.fecha_real_inicio = "2026-01-01T10:00:00"; })
            };
            try
            {
                phone.SyncDb.InsertAllAsync(rows).Wait();
                // A finished process row is what puts task 880104 into both selections, while task
                // 880105 has only a start date.
                phone.SyncDb.InsertAsync(new ProcesoActividad { actividad_id = 880104, proceso_id = 4, is_complete = 1 }).Wait();

                // The fixture's own activities are filtered out by taking only ids above 880100.
                var normal = SynchronizationService.GetDataToUpload().Result.Activities.Select(a => a.actividad_id.Value).Where(i => i > 880100).OrderBy(i => i);
                // 880102 is already synced and 880103 belongs to crew 2, so a normal upload skips
                // both.
                Assert.Equal(new[] { 880101, 880104, 880105 }, normal);
                var forced = SynchronizationService.GetDataToUpload(new[] { 880102, 880103 }).Result.Activities.Select(a => a.actividad_id.Value);
                // Forced mode keeps 880102 although it is already synced, still drops 880103 of
                // crew 2, adds 880104 for its finished process, and drops 880105, which was only
                // started. No OrderBy here, so the order is asserted as returned.
                Assert.Equal(new[] { 880102, 880104 }, forced);
            }
            finally
            {
                // Cleanup runs in finally so the rows above never reach the counts or uploads of
                // later tests.
                phone.SyncDb.ExecuteAsync("DELETE FROM actividad WHERE actividad_id > 880100").Wait();
                phone.SyncDb.ExecuteAsync("DELETE FROM proceso_actividad WHERE actividad_id > 880100").Wait();
            }
        }

        [Fact]
        public void S55_DownloadInsertsNewActivitiesAndPatchesOnlyThePlanOfKnownOnes()
        {
            phone.SyncReady();
            // observaciones belongs to the plan and is replaced from the server; fecha_real_final
            // is device work and must survive the download.
            phone.SyncDb.ExecuteAsync("UPDATE actividad SET observaciones = 'local', fecha_real_final = '2026-01-01T10:00:00' WHERE actividad_id = 1006").Wait();
            // Removing 1005 makes the download insert it as new, which must arrive already synced
            // and marked first_time.
            phone.SyncDb.ExecuteAsync("DELETE FROM actividad WHERE actividad_id = 1005").Wait();
            // Server id that S51's upload gave this visit; after the download no local row may be
            // keyed by it, so the server's copy is not added as a new visit.
            int serverId = phone.SyncDb.FindAsync<Actividad>(SyncVisit).Result.actividad_server_id;

            var status = SynchronizationService.Download().Result;
            phone.SyncIdle();

            Assert.True(status.InfoActividades.IsSuccess);
            Actividad patched = phone.SyncDb.FindAsync<Actividad>(1006).Result;
            Assert.NotEqual("local", patched.observaciones);
            Assert.Equal("2026-01-01T10:00:00", patched.fecha_real_final);
            Actividad finished = phone.SyncDb.FindAsync<Actividad>(1005).Result;
            Assert.Equal(1, finished.sync);
            Assert.True(finished.first_time);
            Assert.Null(phone.SyncDb.FindAsync<Actividad>(serverId).Result);
        }

        [Fact]
        public void S56_MonitorAlarmRecordsASampleAndRearms()
        {
            phone.SyncReady();
            MonitorJob.StartNow();
            int before = phone.SyncDb.Table<Monitor>().CountAsync().Result;
            string text = phone.Do("gps 25.6714 -100.309", "alarms");
            phone.SyncIdle();
            Monitor sample = phone.SyncDb.QueryAsync<Monitor>("SELECT * FROM monitor ORDER BY monitor_id DESC LIMIT 1").Result.Single();
            Assert.Contains("fired ", text);
            Assert.True(phone.SyncDb.Table<Monitor>().CountAsync().Result > before);
            Assert.Equal((int)Monitor.Type.Monitoreo, sample.tipoevento);
            Assert.Equal((int)Monitor.NetWork.WiFi, sample.tipo_red);
            Assert.Equal(25.6714, sample.latitude, 4);
            // The alarm date moved to now, so the alarm rearmed after firing.
            Assert.True((DateTime.Now - AlarmHelper.LastMonitorAlarmDate).TotalSeconds < 60);
            // "fired 0" means no alarm was armed, so any other count shows the alarm was rearmed.
            Assert.DoesNotContain("fired 0", phone.Do("alarms"));
            phone.SyncIdle();
        }

        [Fact]
        public void S57_SyncAlarmRunsTheSyncAndRearms()
        {
            phone.SyncReady();
            SyncJob.StartNow();
            phone.SyncIdle();
            string before = (string)phone.SyncServerState()["fechas_sync"]["7/Actividades"];
            // Waiting just over a second lets the next sync date differ from the one read above.
            System.Threading.Thread.Sleep(1100);
            phone.Do("alarms");
            phone.SyncIdle();
            Assert.NotEqual(before, (string)phone.SyncServerState()["fechas_sync"]["7/Actividades"]);
            Assert.True((DateTime.Now - AlarmHelper.LastSyncAlarmDate).TotalSeconds < 60);
            SyncJob.Stop(true);
            MonitorJob.Stop(true);
            // With both jobs stopped, no alarm is left to fire.
            Assert.Contains("fired 0", phone.Do("alarms"));
            // Both alarms are rearmed so later tests find them running.
            SyncJob.StartNow();
            MonitorJob.StartNow();
        }

        [Fact]
        public void S58_CatchUpChecksRearmALapsedMonitorAlarm()
        {
            phone.SyncReady();
            MonitorJob.Stop(true);
            AlarmHelper.SetMonitorAlarm(DateTime.Now.AddMinutes(-10));
            // With true, a lapsed alarm is left alone: its date is still ten minutes old.
            AlarmHelper.CheckMonitorTimer(true).Wait();
            Assert.True((DateTime.Now - AlarmHelper.LastMonitorAlarmDate).TotalMinutes > 9);
            // With false, the lapsed alarm is rearmed to now.
            AlarmHelper.CheckMonitorTimer(false).Wait();
            Assert.True((DateTime.Now - AlarmHelper.LastMonitorAlarmDate).TotalSeconds < 60);
            DateTime checkpoint = AlarmHelper.LastMonitorAlarmDate;
            // The pause makes a needless rearm visible as a changed date.
            System.Threading.Thread.Sleep(1100);
            AlarmHelper.CheckMonitorTimer(false).Wait();
            Assert.Equal(checkpoint, AlarmHelper.LastMonitorAlarmDate);
            Assert.DoesNotContain("fired 0", phone.Do("alarms"));
            phone.SyncIdle();

            // Even without configuration row 2 the sync check must arm its alarm.
            phone.SyncDb.ExecuteAsync("DELETE FROM configuracion WHERE config_id = 2").Wait();
            AlarmHelper.CheckSyncTimer(false).Wait();
            phone.SyncIdle();
            Assert.True((DateTime.Now - AlarmHelper.LastSyncAlarmDate).TotalSeconds < 60);
        }

        [Fact]
        public void S59_LocationUpdatesFeedThePositionUntilStopped()
        {
            phone.SyncReady();
            var screen = (SiProven.Droid.Base.BaseActivity)Android.StandIn.Phone.CurrentActivity;
            Android.StandIn.Phone.Run(() => screen.StartLocationUpdates());
            phone.Do("gps 20.5 -103.25");
            Assert.Equal(20.5, App.Position.Location.Latitude, 4);
            Android.StandIn.Phone.Run(() => screen.StopLocationUpdates());
            phone.Do("gps 21.5 -104.25");
            // After stopping, a new fix must not move the position.
            Assert.Equal(20.5, App.Position.Location.Latitude, 4);
            Android.StandIn.Phone.Run(() => screen.StartLocationUpdates());
            phone.Do("gps 25.6714 -100.309");
            Assert.Equal(25.6714, App.Position.Location.Latitude, 4);
            // With the day open, the phone restarts: boot arms the monitor and sync alarms again (the
            // newest sample is recent, so the start takes none of its own), and the first screen resumes
            // the updates, so the monitor alarm's sample carries the next fix.
            string recent = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            phone.SyncDb.ExecuteAsync("INSERT INTO monitor (fecha, tipoevento, sync) VALUES (?, 1, 1)", recent).Wait();
            var restarted = phone.Restart("location on", "gps 25.676 -100.256", "alarms", "wait 2");
            // The helper sample is removed from this phone's database once the restart has used
            // it.
            phone.SyncDb.ExecuteAsync("DELETE FROM monitor WHERE fecha = ?", recent).Wait();
            Assert.Contains("POST /mobile/SetMonitor", restarted.Served);
            Assert.Contains("POST /mobile/GetUserActive", restarted.Served);
            // The restarted phone has its own folder, so its database is opened directly and
            // closed after the read.
            var database = new SQLite.SQLiteConnection(Path.Combine(restarted.Folder, "Documents", "siproven.db3"));
            Monitor sample = database.Query<Monitor>("SELECT * FROM monitor ORDER BY monitor_id DESC LIMIT 1").Single();
            database.Close();
            // GPS indicator: the sample was taken from a live fix, not a stored position.
            Assert.Equal((int)Actividad.DateStatus.GPS, sample.indicator);
            Assert.Equal(25.676, sample.latitude, 3);
        }

        [Fact]
        public void S60_DownloadableFileIsFetchedAndMovedToDownloads()
        {
            phone.SyncReady();
            string file = SiProven.Droid.Database.FileAccessHelper.GetDownLoadFilePath("instructivo.txt");
            // File and table rows are removed so the download must fetch the file again.
            File.Delete(file);
            phone.SyncDb.ExecuteAsync("DELETE FROM descarga").Wait();
            SynchronizationService.Download().Wait();
            phone.SyncIdle();
            Descarga descarga = phone.SyncDb.Table<Descarga>().FirstAsync().Result;
            Assert.Equal("instructivo.txt", descarga.filename);
            Assert.True(descarga.complete);
            Assert.True(File.Exists(file));
            // The stored size matching the bytes on disk shows the whole file arrived.
            Assert.Equal(descarga.size, new FileInfo(file).Length);
        }

        [Fact]
        public void S61_SyncTickRefreshesMain()
        {
            phone.SyncReady();
            var main = (MainActivity)Android.StandIn.Phone.CurrentActivity;
            Android.StandIn.Phone.Run(() => main.ShowLoader("cargando prueba"));
            Assert.Contains("cargando prueba", phone.Do("screen"));
            phone.SyncRun();
            Assert.DoesNotContain("cargando prueba", phone.Do("screen"));
        }

        [Fact]
        public void S62_CrashOpensTheReportWhichIsSentThenBackRestoresTheServices()
        {
            phone.SyncReady();
            MonitorJob.Stop(true);
            string text = phone.Do("crash fallo de prueba");
            Assert.Equal("ErrorActivity", phone.Screen);
            Assert.Contains("toast: ", text);
            Assert.Contains(phone.SyncServerState()["errores"], e => (string)e["mensaje"] == "fallo de prueba");
            // A second crash on the report covers it; once that one is left, the first report shows
            // again without being sent again, and one tap leaves it.
            phone.Do("crash segundo fallo", "tap buttonBackToApp");
            Assert.Equal("ErrorActivity", phone.Screen);
            Assert.Single(phone.SyncServerState()["errores"], e => (string)e["mensaje"] == "fallo de prueba");
            text = phone.Do("tap buttonBackToApp");
            Assert.True(phone.Screen == "MainActivity", text);
            Assert.DoesNotContain("fired 0", phone.Do("alarms"));
            phone.SyncIdle();
        }

        [Fact]
        public void S63_ConnectivityChangesReachTheReceiver()
        {
            phone.SyncReady();
            var heard = new System.Collections.Generic.List<bool>();
            // The original handler is restored in finally so other tests keep it.
            Action<bool> old = ConnectivityChangeReceiver.ConnectionChanged;
            ConnectivityChangeReceiver.ConnectionChanged = heard.Add;
            try
            {
                phone.Do("network off", "network wifi");
            }
            finally
            {
                ConnectivityChangeReceiver.ConnectionChanged = old;
            }
            Assert.Equal(new[] { true, false }, heard);
        }

        [Fact]
        public void S64_JobSchedulerAndWorkManagerVariantsSampleAndSyncWhenRun()
        {
            phone.SyncReady();
            // Alarms are stopped and the sync job removed so only the scheduler and worker
            // variants fire.
            MonitorJob.Stop(true);
            SyncJob.Stop(true);
            SyncJob.Remove();
            int before = phone.SyncDb.Table<Monitor>().CountAsync().Result;
            SyncJob.Schedule(App.Current);
            MonitorJob.Schedule(App.Current);
            SiProven.Droid.Workers.MonitorWorker.Start();
            try
            {
                // The sync job, the monitor job and the monitor worker each fire once.
                Assert.Contains("fired 3", phone.Do("alarms"));
                phone.SyncIdle();
                // The monitor job and the monitor worker each record one sample.
                Assert.Equal(before + 2, phone.SyncDb.Table<Monitor>().CountAsync().Result);
                Assert.True(AppPreferences.Instance.Preferences.Contains("_LastSyncTimeStamp"));
            }
            finally
            {
                // Each variant is cancelled and the alarms rearmed so later tests see the usual
                // setup.
                SyncJob.Stop(App.Current);
                ((Android.App.Job.JobScheduler)App.Current.GetSystemService("jobscheduler")).Cancel(JobUtil.Monitor);
                SiProven.Droid.Workers.MonitorWorker.StopAll();
                SyncJob.StartNow();
                MonitorJob.StartNow();
            }
        }

        [Fact]
        public void S65_ASecondSyncCallDuringARunDoesNothing()
        {
            phone.SyncReady();
            phone.SyncIdle();
            int second = 0;
            // The slow server keeps the first run alive long enough for the second call to overlap
            // it.
            var status = phone.SyncWithSlowServer(() =>
            {
                var first = new System.Threading.Tasks.TaskCompletionSource<SynchronizationStatus>();
                Android.StandIn.Phone.Run(() => SynchronizationService.Synchronize(App.Current, true, s => first.TrySetResult(s)));
                // Polls for up to 100 × 20 ms = 2 s until the first run has started, so the second
                // call lands inside it.
                for (int i = 0; i < 100 && !SynchronizationService.IsSynchronizing; i++)
                {
                    System.Threading.Thread.Sleep(20);
                }
                Android.StandIn.Phone.Run(() => SynchronizationService.Synchronize(App.Current, true, s => second++));
                Assert.True(first.Task.Wait(60000));
                return first.Task.Result;
            });
            phone.SyncIdle();
            Assert.True(status.Download.InfoActividades.IsSuccess);
            // No photo waiting is no photo failing.
            Assert.True(status.Upload.Photos.IsSuccess, status.Upload.Photos.Message);
            Assert.Equal(0, second);

            // Two calls at once, while the monitor check of the first one still waits.
            AlarmHelper.SetMonitorAlarm(DateTime.Now.AddMinutes(-10));
            var once = new System.Threading.Tasks.TaskCompletionSource<SynchronizationStatus>();
            // Both calls share one UI-thread pass, so the second comes before the first has
            // finished anything.
            Android.StandIn.Phone.Run(() =>
            {
                SynchronizationService.Synchronize(App.Current, true, s => once.TrySetResult(s));
                SynchronizationService.Synchronize(App.Current, true, s => second++);
            });
            Assert.True(once.Task.Wait(60000));
            phone.SyncIdle();
            Assert.Equal(0, second);
        }

        private static Actividad SyncActivity(int id, Action<Actividad> change)
        {
            var a = new Actividad { actividad_id = id, cliente_id = 1, punto_venta_id = 1, cuadrilla_id = 1, servicio_id = 1, status = 1, procesos = "0", fecha_planeada = DateTime.Now.ToString("yyyy-MM-dd") };
            change(a);
            return a;
        }

        // A visit created on the device, visited, its process answered and finished, with a photo.
        private void SyncAddFinishedLocalVisit(int id, string photo)
        {
            string now = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            phone.SyncDb.InsertAsync(SyncActivity(id, a =>
            {
                a.is_local = 1;
                a.procesos = "6";
                a.autorizada = 4;
                a.completed = 1;
                a.fecha_real_inicio = now;
                a.fecha_real_final = now;
                a.latitude_check_in = 25.67;
                a.longitude_check_in = -100.31;
                a.latitude_check_out = 25.67;
                a.longitude_check_out = -100.31;
            })).Wait();
            // The pending creation request that S51 expects the upload to remove.
            phone.SyncDb.InsertAsync(new SetActivityRequest { actividad_id = id, punto_venta_id = 1, servicio_id = 1, cuadrilla_id = 1, user_id = 7, fecha_planeada = now.Substring(0, 10) }).Wait();
            phone.SyncDb.InsertAsync(new ProcesoActividad { actividad_id = id, proceso_id = 6, is_complete = 1, fecha_inicio = now, fecha_fin = now }).Wait();
            // The process row's id is assigned on insert and read back to link the answer to it.
            int pa = phone.SyncDb.Table<ProcesoActividad>().Where(p => p.actividad_id == id).FirstAsync().Result.proceso_actividad_id.Value;
            phone.SyncDb.InsertAsync(new Respuesta { actividad_id = id, pregunta_id = 601, proceso_id = 6, proceso_actividad = pa, resp_str = "Sin novedad", fecha = now }).Wait();
            phone.SyncDb.InsertAsync(new Imagen { actividad_id = id, pregunta_id = -1, proceso_id = -1, imagen_ruta = photo, user_id = 7, is_completa = 1, fecha = now }).Wait();
        }
    }
}
