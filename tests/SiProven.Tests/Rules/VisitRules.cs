using Android.Locations;
using SiProven.Droid;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using SQLite;
using Xunit;

namespace SiProven.Tests.Rules
{
    /// <summary>
    /// Rules under the visit jobs: what a check-out writes with and without a reason, and the name
    /// a process row of a visit shows.
    /// </summary>
    public class VisitRules
    {
        private static Actividad CheckOut(string motivo)
        {
            // Each call uses a fresh in-memory database, so the tests do not share rows.
            using (var db = new SQLiteConnection(":memory:"))
            {
                db.CreateTable<Actividad>();
                db.Insert(new Actividad { actividad_id = 7, autorizada = 0, completed = 0 });
                var location = new Location("gps") { Latitude = 25.5, Longitude = -100.25 };
                db.Execute(QueryDispatcher.CheckOut("2026-12-13T10:00:00.000Z", location, 7, 1, motivo));
                return db.Find<Actividad>(7);
            }
        }

        [Fact]
        public void ACheckOutWithoutAReasonReportsTheVisitAsNoRejection()
        {
            Actividad visit = CheckOut(null);
            Assert.Equal("2026-12-13T10:00:00.000Z", visit.fecha_real_final);
            Assert.Equal(-100.25, visit.longitude_check_out);
            Assert.Equal(1, visit.completed);
            Assert.Equal((int)Finalizada.FORZADA, visit.autorizada);
            Assert.Null(visit.motivo);
            // Without a reason the visit is not marked as the crew's rejection.
            Assert.Equal(0, visit.is_rechazo_cuadrilla);
        }

        [Fact]
        public void AReasonIsKeptAsTypedAndMarksTheCrewsRejection()
        {
            // The quotes must survive inside the generated SQL, so the reason reads back exactly
            // as typed.
            Actividad visit = CheckOut("Gerente 'ausente'");
            Assert.Equal("Gerente 'ausente'", visit.motivo);
            Assert.Equal(1, visit.is_rechazo_cuadrilla);
            Assert.Equal((int)Finalizada.FORZADA, visit.autorizada);
        }

        [Fact]
        public void ATemplateInstanceShowsItsOwnNameOtherRowsTheProcesssName()
        {
            var proceso = new ProcesoPDV { proceso_id = 3, nombre = "Conteo por exhibidor" };
            string Name(ProcesoActividad row) => new ProcesoTareaActivity.ProcesoItem { Proceso = proceso, Sender = row }.Nombre;

            Assert.Equal("Exhibidor A", Name(new ProcesoActividad { is_plantilla = 1, nombre_plantila = "Exhibidor A" }));
            // An empty template name falls back to the process name, as do non-template rows and a
            // null row.
            Assert.Equal("Conteo por exhibidor", Name(new ProcesoActividad { is_plantilla = 1, nombre_plantila = "" }));
            Assert.Equal("Conteo por exhibidor", Name(new ProcesoActividad { is_plantilla = 0, nombre_plantila = "Exhibidor A" }));
            Assert.Equal("Conteo por exhibidor", Name(null));
        }
    }
}
