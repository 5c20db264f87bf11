using Newtonsoft.Json;
using SiProVen.Shared.Queries;
using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>A process (survey) offered to a client/chain, table proceso_pdv; also a list row.</summary>
    [Table("proceso_pdv")]
    public class ProcesoPDV : QueryResult
    {
        [PrimaryKey]
        public int? proceso_id { get; set; }
        public string nombre { get; set; }
        public int? cadena_id { get; set; }
        public int? cliente_id { get; set; }
        public int is_tarea { get; set; }
        public int is_obligatorio { get; set; }
        public int is_excepcion { get; set; }
        public int is_plantilla { get; set; }
        public int is_default { get; set; }
        public int status { get; set; }
        public int orden { get; set; }
        public int sync { get; set; }

        /// <summary>Activity the row is shown for (in memory).</summary>
        [Ignore]
        public int actividad_id { get; set; }

        /// <summary>proceso_actividad_id of a template instance (in memory).</summary>
        [Ignore]
        public int proceso_actividad { get; set; }

        /// <summary>Name given to a template instance (in memory).</summary>
        [Ignore]
        public string nombre_plantilla { get; set; }

        public bool IsObligatorio => is_obligatorio == 1;
    }

    /// <summary>One answering of a process in an activity, table proceso_actividad.</summary>
    [Table("proceso_actividad")]
    public class ProcesoActividad
    {
        [PrimaryKey, AutoIncrement]
        public int? proceso_actividad_id { get; set; }
        public int actividad_id { get; set; }
        public int proceso_id { get; set; }
        public int is_plantilla { get; set; }
        public string nombre_plantila { get; set; }
        public int is_complete { get; set; }
        public int sync { get; set; }
        public int usuario_id { get; set; }
        public int proceso_actividad { get; set; }
        public string proceso_actividad_nombre { get; set; }
        public string fecha_inicio { get; set; }
        public string fecha_fin { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int indicator { get; set; }

        [JsonIgnore]
        public bool IsComplete => is_complete == 1;
    }

    /// <summary>An answer option or catalogue item, table opcion.</summary>
    [Table("opcion")]
    public class Opcion
    {
        [PrimaryKey]
        public int? opcion_id { get; set; }
        public string nombre { get; set; }
        /// <summary>Number the formula commands aggregate.</summary>
        public string valor { get; set; }
        public int? pregunta_id { get; set; }
        public int? catalogo_id { get; set; }
        public int? padre_id { get; set; }
        public int status { get; set; }
        public string referencia_id { get; set; }
        public int orden { get; set; }
    }
}
