using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>The saved answer of a question in one activity/process, table respuesta.</summary>
    [Table("respuesta")]
    public class Respuesta
    {
        /// <summary>Text shown where a question has no answer.</summary>
        public const string Empty = "Sin respuesta";

        [PrimaryKey, AutoIncrement]
        public int? respuesta_id { get; set; }
        public int actividad_id { get; set; }
        /// <summary>Null for the comment row that is not a question of the process.</summary>
        public int? pregunta_id { get; set; }
        public int proceso_id { get; set; }
        public int proceso_actividad { get; set; }
        public string resp_str { get; set; }
        /// <summary>1 when resp_str holds an option id chosen from a list.</summary>
        public int is_list { get; set; }
        /// <summary>Date and position of a photo answer.</summary>
        public string fecha { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }

        public bool IsFromList => is_list == 1;

        /// <summary>A new row holding the question's working answer (and its photo stamp).</summary>
        public static Respuesta GetForInsert(int actividadId, int procesoId, int? procesoActividadId, Pregunta pregunta)
        {
            var respuesta = New(actividadId, procesoId, procesoActividadId, pregunta);
            respuesta.resp_str = pregunta.Respuesta;
            respuesta.fecha = pregunta.PhotoFecha;
            respuesta.latitude = pregunta.PhotoLatitude;
            respuesta.longitude = pregunta.PhotoLongitude;
            return respuesta;
        }

        /// <summary>A new row for a gallery question: resp_str is the count of images kept.</summary>
        public static Respuesta GetForGalleryInsert(int actividadId, int procesoId, int? procesoActividadId, Pregunta pregunta)
        {
            var respuesta = New(actividadId, procesoId, procesoActividadId, pregunta);
            respuesta.resp_str = pregunta.ImagenesValidas.Count.ToString();
            return respuesta;
        }

        private static Respuesta New(int actividadId, int procesoId, int? procesoActividadId, Pregunta pregunta)
        {
            return new Respuesta
            {
                actividad_id = actividadId,
                proceso_id = procesoId,
                pregunta_id = pregunta.pregunta_id,
                proceso_actividad = procesoActividadId ?? 0,
                is_list = pregunta.IsList ? 1 : 0
            };
        }
    }
}
