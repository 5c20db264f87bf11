using SiProVen.Shared.Entities;
using SQLite;

namespace SiProVen.Shared.Queries
{
    /// <summary>Base of the rows the app's lists show.</summary>
    public abstract class QueryResult
    {
    }

    /// <summary>A row of QueryDispatcher.ActivityToForce / ActivityTaskList.</summary>
    public class ActividadListado : QueryResult
    {
        public int actividad_id { get; set; }
        public int? actividad_server_id { get; set; }
        public string procesos { get; set; }
        public int sync { get; set; }
        public int is_local { get; set; }
        public int is_tarea { get; set; }
        public string fecha_planeada { get; set; }
        public string calle { get; set; }
        public string sucursal { get; set; }
        /// <summary>Service description, or the task name.</summary>
        public string descripcion { get; set; }
        /// <summary>Chain name.</summary>
        public string nombre { get; set; }
        public int autorizada { get; set; }
        public string nombre_tarea { get; set; }
        public int cuadrilla_id { get; set; }
        public string cuadrilla_nombre { get; set; }
        /// <summary>Address, chain, state and municipality in one string.</summary>
        public string search { get; set; }

        /// <summary>Selected on the force-upload screen.</summary>
        [Ignore]
        public bool marked { get; set; }

        /// <summary>The activity the crew is checked in at.</summary>
        [Ignore]
        public bool current { get; set; }

        /// <summary>"chain - branch".</summary>
        public string Title => string.IsNullOrEmpty(sucursal) ? nombre : $"{nombre} - {sucursal}";

        public string SubTitle => descripcion;

        public bool IsLocal => is_local == 1;

        public Actividad.Status Autorizada => (Actividad.Status)autorizada;
    }

    /// <summary>A section header of a list.</summary>
    public class DateHeader : QueryResult
    {
        public DateHeader(string time)
        {
            Time = time;
        }

        public string Time { get; set; }

        /// <summary>Separates the templates of one task in the template list.</summary>
        public bool IsTareaSeparator { get; set; }
    }

    /// <summary>An option row of the pickers.</summary>
    public class SimpleListItemListado : QueryResult
    {
        public int? opcion_id { get; set; }
        public string nombre { get; set; }
        public int orden { get; set; }
        public int? pregunta_id { get; set; }
        public bool seleccionado { get; set; }
    }

    /// <summary>A row of QueryDispatcher.ActivityInfo.</summary>
    public class ActivityProcessInfo
    {
        public int actividad_id { get; set; }
        public int cliente_id { get; set; }
        public int punto_venta_id { get; set; }
        public int cadena_id { get; set; }
    }
}
