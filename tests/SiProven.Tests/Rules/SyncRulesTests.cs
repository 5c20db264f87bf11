using System.Collections.Generic;
using System.Linq;
using SiProven.Droid;
using SiProVen.Shared.Entities;
using Xunit;

namespace SiProven.Tests.Rules
{
    /// <summary>The sync's conversions of answers and visits into what the upload sends.</summary>
    public class SyncRulesTests
    {
        private static Pregunta Answered(string resp)
        {
            return new Pregunta
            {
                Sender = resp == null ? null : new Respuesta { resp_str = resp },
                Opciones = new List<Opcion> { new Opcion { opcion_id = 3, nombre = "Tres" }, new Opcion { opcion_id = 5, nombre = "Cinco" } }
            };
        }

        [Fact]
        public void GetOpcionResolvesOneIdToItsOptionOrGivesNull()
        {
            var found = SynchronizationService.GetOpcion(Answered("5"));
            Assert.Equal("Cinco", found.opcion.nombre);
            Assert.Equal(5, found.info.Single().opcion_id);

            var unknown = SynchronizationService.GetOpcion(Answered("9"));
            Assert.Null(unknown.opcion);
            // An unknown id is still sent with its number, with a null option.
            Assert.Equal(9, unknown.info.Single().opcion_id);

            // More than one id gives null, not the first option.
            Assert.Null(SynchronizationService.GetOpcion(Answered("3,5")));
        }

        [Fact]
        public void GetOpcionesSplitsTheIdsAndSkipsWhatDoesNotParse()
        {
            // Unparsable parts are skipped and the order is kept.
            Assert.Equal(new[] { 3, 7 }, SynchronizationService.GetOpciones(Answered("3,x,7")).Select(o => o.opcion_id));
            Assert.Empty(SynchronizationService.GetOpciones(Answered("")));
            Assert.Empty(SynchronizationService.GetOpciones(Answered(null)));
        }

        [Fact]
        public void GetActivitiesCheckSendsServerIdsZeroForMissingPlacesAndTheReasonOnlyOnCheckOut()
        {
            var local = new Actividad
            {
                actividad_id = 150000, actividad_server_id = 5001, is_local = 1, motivo = "Cerrado",
                fecha_real_inicio = "2026-12-13T09:05:00.000Z", fecha_real_final = "ayer",
                latitude_check_out = 25.5, longitude_check_out = -100.5, is_rechazo_cuadrilla = 1
            };
            var planned = new Actividad { actividad_id = 1001, actividad_server_id = 7, latitude_check_in = 25.6, longitude_check_in = -100.3, fecha_real_inicio = "2026-12-13T10:00:00" };

            var checkIns = SynchronizationService.GetActivitiesCheck(new List<Actividad> { local, planned }, true);
            // A local visit sends its server id (5001); a planned one sends its own id (1001), not
            // its server id.
            Assert.Equal(new[] { 5001, 1001 }, checkIns.Select(c => c.actividad_id));
            Assert.Equal(0.0, checkIns[0].latitude);
            // Missing check-in coordinates become 0.0 on the passed visit itself, not only in the
            // result.
            Assert.Equal(0.0, local.latitude_check_in);
            // The reason goes only with the check-out.
            Assert.Null(checkIns[0].motivo);
            Assert.Equal(30, checkIns[1].accuracy);
            // Dates are sent as stored, unparsed, as "ayer" shows.
            Assert.Equal("2026-12-13T10:00:00", checkIns[1].fecha);

            var checkOut = SynchronizationService.GetActivitiesCheck(new List<Actividad> { local }, false).Single();
            Assert.Equal("Cerrado", checkOut.motivo);
            Assert.Equal(25.5, checkOut.latitude);
            Assert.Equal(1, checkOut.is_rechazo_cuadrilla);
            Assert.Equal("ayer", checkOut.fecha);
        }
    }
}
