using System;
using System.IO;
using System.Linq;
using SiProven.Droid;
using SiProven.Droid.Database;
using SiProVen.Shared.Entities;
using Xunit;

namespace SiProven.Tests.Jobs
{
    /// <summary>
    /// A visit: today's seed visits 1001 (Super Norte - Centro), 1002
    /// (Super Norte - Valle, its own process list) and 1003 (Mini Sur - Chapultepec); 1004 (Valle,
    /// yesterday) is left checked in with its processes unanswered for the survey steps.
    /// </summary>
    public partial class JobTests
    {
        /// <summary>
        /// Matches the dd/MM/yyyy form the check-in screen prints for the planned date.
        /// </summary>
        private static string VisitToday => DateTime.Today.ToString("dd/MM/yyyy");

        /// <summary>
        /// The S3x tests share one phone and run in name order, each starting from the screen and
        /// data the previous one left behind.
        /// </summary>
        [Fact]
        public void S30_TappingAVisitOpensItsCheckInScreen()
        {
            phone.OpenWorkDayWithVisits();
            string text = phone.OpenVisit("Super Norte - Centro");
            Assert.Equal("CheckInActivity", phone.Screen);
            Assert.Contains("tvCheckInCadena TextView \"Super Norte\"", text);
            Assert.Contains("tvCheckInSucursal TextView \"Centro\"", text);
            Assert.Contains("tvCheckInDireccion TextView \"Av. Constitución 100\"", text);
            Assert.Contains("tvCheckInServicio TextView \"Auditoría de anaquel\"", text);
            Assert.Contains("tvCheckInFecha TextView \"" + VisitToday + "\"", text);
            Assert.Contains("btnCheckIn Button", text);
            Assert.DoesNotContain("btnCheckOut", text);
        }

        [Fact]
        public void S31_CheckInTakesThePhotoThenShowsTheProcesses()
        {
            // Declining the arrival dialog must store nothing, so the visit keeps a null start
            // time.
            string cancelled = phone.Do("tap btnCheckIn", "button negative");
            Assert.Contains("dialog AlertDialog \"Registrar llegada\"", cancelled);
            Assert.Null(phone.Visit(1001).fecha_real_inicio);

            string text = phone.CheckInWithPhoto();
            Assert.Contains("positive \"OK\" disabled", text);
            // The photo preview is read from the fixture folder's "phone" subfolder.
            Assert.Contains("imgPrev ImageView image " + Path.Combine(phone.Folder, "phone"), text);
            Assert.Contains("toast: Llegada registrada", text);
            Assert.Equal("ProcesoTareaActivity", phone.Screen);
            Actividad visit = phone.Visit(1001);
            Assert.NotNull(visit.fecha_real_inicio);
            // Coordinates are compared to 4 decimal places.
            Assert.Equal(PhoneFixture.VisitLat, visit.latitude_check_in.Value, 4);
            Assert.True(File.Exists(visit.check_in_photo_evidence));
            // The photo takes the check-in's own timestamp, so both fields hold the same string.
            Assert.Equal(visit.fecha_real_inicio, visit.check_in_photo_fecha);
            Assert.Equal(PhoneFixture.VisitLon, visit.check_in_photo_longitude, 4);
            Assert.Equal(1001, phone.CurrentVisit);
        }

        [Fact]
        public void S32_TheProcessListOpensTheSurveyOfARow()
        {
            string list = phone.Do("screen");
            Assert.Contains("\"Auditoría de anaquel\" \"Obligatorio · Pendiente\"", list);
            Assert.Contains("\"Evidencia y archivos\" \"Pendiente\"", list);
            // A template process is not listed by itself; only an instance saved under a name
            // appears (S33).
            Assert.DoesNotContain("Conteo por exhibidor", list);

            // RowOf finds the row by its text, so the test does not depend on the list order.
            string survey = phone.Do("item recycler " + PhoneFixture.RowOf(list, "Evidencia y archivos"));
            Assert.Equal("EncuestaTareaActivity", phone.Screen);
            Assert.Contains("Foto del anaquel", survey);
            phone.Do("back");
            Assert.Equal("ProcesoTareaActivity", phone.Screen);
        }

        [Fact]
        public void S33_ATemplateSavedUnderANameOpensItsSurveyAndIsListed()
        {
            string templates = phone.Do("tap btnProcesoPlantillas");
            int row = PhoneFixture.RowOf(templates, "Conteo por exhibidor");
            Assert.Contains("etx_nombre EditText \"Conteo por exhibidor\"", phone.Do("item recycler " + row));
            // A name made only of spaces is refused.
            Assert.Contains("toast: Escribe un nombre válido", phone.Do("type etx_nombre  ", "button positive"));
            // Two positive presses are needed before the named survey opens.
            string text = phone.Do("type etx_nombre Exhibidor A", "button positive", "button positive");
            Assert.Equal("EncuestaTareaActivity", phone.Screen);
            Assert.Contains("toolbar Toolbar \"Exhibidor A\"", text);
            string list = phone.Do("back");
            Assert.Contains("\"Exhibidor A\" \"Plantilla · Pendiente\"", list);

            // The same name again asks once more; declining saves nothing.
            phone.Do("tap btnProcesoPlantillas", "item recycler " + row, "type etx_nombre Exhibidor A", "button positive");
            Assert.Contains("Ya existe una plantilla con ese nombre", phone.Do("button positive"));
            phone.Do("button negative", "menu iClose");
            // Declining the duplicate leaves exactly one template row for 1001, tied to process 3.
            var rows = Repository.Instance.Connection.QueryAsync<ProcesoActividad>(
                "SELECT * FROM proceso_actividad WHERE actividad_id = ? AND is_plantilla = 1", 1001).Result;
            Assert.Equal("Exhibidor A", Assert.Single(rows).nombre_plantila);
            Assert.Equal(3, rows[0].proceso_id);
        }

        [Fact]
        public void S34_TheVisitsFilesOpenAfterTheirDownload()
        {
            // S33 may have left the survey open; one back returns to the process list.
            if (phone.Screen != "ProcesoTareaActivity")
            {
                phone.Do("back");
            }
            string files = phone.Do("tap btnProcesoArchivos");
            Assert.Contains("\"planograma.txt\" \"Planograma\"", files);
            Assert.Contains("\"promociones.txt\" \"Promociones vigentes\"", files);
            string first = phone.Do("choose 0");
            // The first open fetches the file from the server.
            Assert.Contains("POST /mobile/Download", first);
            Assert.Contains("other app: android.intent.action.VIEW text/plain", first);
            phone.Do("cancel", "tap btnProcesoArchivos");
            // The second tap opens the copy the first one downloaded, with no request.
            string second = phone.Do("choose 0");
            Assert.DoesNotContain("POST /mobile/Download", second);
            Assert.Contains("other app: android.intent.action.VIEW text/plain", second);
            phone.Do("cancel");
            // Opening records the outcome, the local path and the time on the file's row.
            Archivo archivo = Repository.Instance.Connection.QueryAsync<Archivo>("SELECT * FROM archivo WHERE archivo_id = 1").Result.Single();
            Assert.Equal(Archivo.Status.OpenedCorrect, archivo.opened_status);
            Assert.True(File.Exists(archivo.localfilename));
            Assert.NotNull(archivo.opened_date);
        }

        [Fact]
        public void S35_CheckOutWaitsForTheObligatoryProcessThenReportsTheVisit()
        {
            // At most three backs, so a screen that never reaches check-in fails below instead of
            // looping.
            for (int i = 0; i < 3 && phone.Screen != "CheckInActivity"; i++)
            {
                phone.Do("back");
            }
            string refused = phone.Do("tap btnCheckOut");
            // Check-out is refused while an obligatory process is pending, and the message names
            // it.
            Assert.Contains("Completa los procesos obligatorios antes de salir: Auditoría de anaquel", refused);
            phone.Do("button positive", "tap btnCheckInProcesos");
            phone.FinishAuditSurvey();
            Assert.Contains("\"Auditoría de anaquel\" \"Obligatorio · Completo\"", phone.Do("screen"));

            phone.Do("back");
            string text = phone.Do("tap btnCheckOut", "button positive");
            Assert.Contains("toast: Salida registrada", text);
            Assert.Equal("MainActivity", phone.Screen);
            Actividad visit = phone.Visit(1001);
            Assert.NotNull(visit.fecha_real_final);
            Assert.Equal(1, visit.completed);
            // A check-out with no reason is stored as FORZADA with a null reason.
            Assert.Equal((int)Finalizada.FORZADA, visit.autorizada);
            Assert.Null(visit.motivo);
            // -1 means no visit is current.
            Assert.Equal(-1, phone.CurrentVisit);
            // Switching the filter away and back shows the full list again.
            phone.Do("check rdoUnreportedPDV", "check rdoAllPDVs");
            string reported = phone.Do("screen");
            // Rows are tagged "[index]"; the check drawable marks 1001 as reported.
            string row = reported.Split('\n').First(l => l.Contains("[" + PhoneFixture.RowOf(reported, "Super Norte - Centro") + "]"));
            Assert.Contains("image res:" + Resource.Drawable.check + " ", row);
        }

        [Fact]
        public void S36_AVisitIsRejectedWithAReason()
        {
            phone.OpenWorkDayWithVisits();
            phone.OpenVisit("Super Norte - Valle");
            string dialog = phone.Do("tap btnCheckInRechazo");
            Assert.Contains("dialog AlertDialog \"Rechazar visita\"", dialog);
            // A rejection with an empty reason is refused.
            Assert.Contains("toast: Escribe el motivo", phone.Do("button positive"));
            string text = phone.Do("type txtFrechazo Tienda cerrada", "button positive");
            Assert.Contains("toast: Visita cerrada con motivo", text);
            Assert.Equal("MainActivity", phone.Screen);
            Actividad visit = phone.Visit(1002);
            Assert.Equal("Tienda cerrada", visit.motivo);
            Assert.Equal(1, visit.is_rechazo_cuadrilla);
            // A rejection also stamps a start time, even without a check-in.
            Assert.NotNull(visit.fecha_real_inicio);
            Assert.Equal((int)Finalizada.FORZADA, visit.autorizada);
        }

        [Fact]
        public void S37_TheCurrentVisitResumesFromTheMenuAndIsCancelledWithAReason()
        {
            // Today's visit there, or the one added at the same point of sale.
            phone.OpenVisit("Mini Sur - Chapultepec");
            // The id is read from the screen because it may be a visit other than 1003.
            int id = ((CheckInActivity)Android.StandIn.Phone.CurrentActivity).ActividadId;
            phone.CheckInWithPhoto();
            // Leaving by back keeps the visit current, which is what the menu resumes.
            phone.Do("back", "back");
            Assert.Equal("MainActivity", phone.Screen);

            string resumed = phone.Do("menu mnuLastActivity");
            Assert.Equal("CheckInActivity", phone.Screen);
            Assert.Contains("tvCheckInSucursal TextView \"Chapultepec\"", resumed);
            Assert.Contains("dialog AlertDialog \"Cancelar visita\"", phone.Do("tap btnCheckInCancelar"));
            Assert.Contains("toast: Visita cerrada con motivo", phone.Do("type txtFrechazo Sin producto", "button positive"));
            Actividad visit = phone.Visit(id);
            Assert.Equal("Sin producto", visit.motivo);
            Assert.Equal(1, visit.is_rechazo_cuadrilla);
            Assert.NotNull(visit.fecha_real_final);
            Assert.Equal(-1, phone.CurrentVisit);
            // Once cancelled, nothing is current, so the menu stays on the main screen.
            phone.Do("menu mnuLastActivity");
            Assert.Equal("MainActivity", phone.Screen);
        }

        [Fact]
        public void S38_AnotherVisitCannotStartWhileOneIsCurrent()
        {
            phone.OpenWorkDayWithVisits();
            // 1004 is yesterday's visit; checking it in makes it current.
            phone.OpenPlannedVisit("Super Norte - Valle", DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"));
            phone.CheckInWithPhoto();
            Assert.Equal(1004, phone.CurrentVisit);
            phone.Do("back", "back");

            phone.OpenPlannedVisit("Super Norte - Centro", DateTime.Today.AddDays(2).ToString("dd/MM/yyyy"));
            // While 1004 is current, both check-in and rejection of 1006 are refused.
            Assert.Contains("Tienes la actividad 1004 en curso", phone.Do("tap btnCheckIn"));
            Assert.Contains("Tienes la actividad 1004 en curso", phone.Do("button positive", "tap btnCheckInRechazo"));
            phone.Do("button positive", "back");
            // 1006 was not started by either refused action.
            Assert.Null(phone.Visit(1006).fecha_real_inicio);
            Assert.Equal("MainActivity", phone.Screen);
        }

        [Fact]
        public void S39_TheProcessesComeFromTheVisitsListOrItsClientAndChain()
        {
            string[] Names(Actividad a) => ProcesoTareaActivity.GetProcesos(a).Result.Select(p => p.Nombre).ToArray();

            // actividad.procesos "1,2,3": the listed ones, less the template 3.
            Assert.Equal(new[] { "Auditoría de anaquel", "Evidencia y archivos" }, Names(phone.Visit(1002)));
            // No list, a chain without processes: the client's, plus the saved template instance.
            Assert.Equal(new[] { "Auditoría de anaquel", "Evidencia y archivos", "Exhibidor A" }, Names(phone.Visit(1001)));
            // A chain with its own processes: only those.
            Assert.Equal(new[] { "Inventario rápido" }, Names(phone.Visit(1003)));
            // An unplanned visit also gets the client's exception processes.
            Actividad unplanned = phone.Visit(1004);
            // Only this in-memory copy is marked unplanned; a fresh read of 1004 is unchanged.
            unplanned.is_local = 1;
            Assert.Contains("Visita no planeada", Names(unplanned));
            Assert.DoesNotContain("Visita no planeada", Names(phone.Visit(1004)));
        }
    }
}
