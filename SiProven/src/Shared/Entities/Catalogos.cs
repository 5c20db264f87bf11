using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>
    /// Table names must match the SQL used against the local database. Ids are the server's ids,
    /// without AutoIncrement, so a second row with an existing id violates the primary key.
    /// </summary>
    [Table("cuadrilla")]
    public class Cuadrilla
    {
        [PrimaryKey]
        public int cuadrilla_id { get; set; }
        public string nombre { get; set; }
    }

    [Table("cliente")]
    public class Cliente
    {
        [PrimaryKey]
        public int cliente_id { get; set; }
        public int cuadrilla_id { get; set; }
    }

    [Table("cadena")]
    public class Cadena
    {
        [PrimaryKey]
        public int cadena_id { get; set; }
        public string nombre { get; set; }
    }

    [Table("estados")]
    public class Estado
    {
        [PrimaryKey]
        public int estado_id { get; set; }
        public string nombre { get; set; }
    }

    [Table("municipios")]
    public class Municipio
    {
        [PrimaryKey]
        public int municipio_id { get; set; }
        public string nombre { get; set; }
    }

    [Table("servicios")]
    public class Servicio
    {
        [PrimaryKey]
        public int servicio_id { get; set; }
        public string descripcion { get; set; }
        public int status { get; set; }
        public int cliente_id { get; set; }
    }

    [Table("punto_venta")]
    public class PuntoVenta
    {
        [PrimaryKey]
        public int punto_venta_id { get; set; }
        public string punto_venta_clave { get; set; }
        public string calle { get; set; }
        public string sucursal { get; set; }
        public string colonia { get; set; }
        public string codigo_postal { get; set; }
        public int cadena_id { get; set; }
        public int estado_id { get; set; }
        public int municipio_id { get; set; }
        public int cliente_id { get; set; }
        public int status { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        /// <summary>Filters catalogue options (opcion.referencia_id) for this point of sale.</summary>
        public string referencia_id { get; set; }
    }

    /// <summary>
    /// The key is nullable. An instance whose catalogo_id is not set holds null rather than 0.
    /// </summary>
    [Table("catalogo")]
    public class Catalogo
    {
        [PrimaryKey]
        public int? catalogo_id { get; set; }
        public string nombre { get; set; }
    }

    [Table("respuesta_opcion")]
    public class RespuestaOpcion
    {
        /// <summary>
        /// SQLite assigns the id on insert. The row links one answer (respuesta_id) to one chosen
        /// option (opcion_id).
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int respuesta_opcion_id { get; set; }
        public int respuesta_id { get; set; }
        public int opcion_id { get; set; }
    }

    [Table("archivo_actividad")]
    public class ArchivoActividad
    {
        [PrimaryKey, AutoIncrement]
        public int archivo_actividad_id { get; set; }
        public int archivo_id { get; set; }
        public int actividad_id { get; set; }
    }

    /// <summary>Last access of a user name on this device (first_access of the login request).</summary>
    [Table("acceso")]
    public class Acceso
    {
        /// <summary>
        /// Keyed by user name, so each user name has at most one row on the device.
        /// </summary>
        [PrimaryKey]
        public string username { get; set; }
        public int user_id { get; set; }
        public string fecha { get; set; }
    }

    /// <summary>The activity the crew is checked in at (one row).</summary>
    [Table("actividad_actual")]
    public class ActividadActual
    {
        [PrimaryKey]
        public int actividad_actual_id { get; set; }
        public int actividad_id { get; set; }
    }

    /// <summary>A DownloadManager download of a question's file.</summary>
    [Table("descarga")]
    public class Descarga
    {
        /// <summary>
        /// A long, matching the id type that Android's DownloadManager uses.
        /// </summary>
        [PrimaryKey]
        public long descarga_id { get; set; }
        public string filename { get; set; }
        public long size { get; set; }
        public bool complete { get; set; }
    }

    /// <summary>The signed-in user returned by Login (not stored in a table).</summary>
    public class User
    {
        public int user_id { get; set; }
        public string user_real_name { get; set; }
        public int cuadrilla_id { get; set; }
        public int is_supervisor { get; set; }
        public int debug { get; set; }
        public string imei { get; set; }

        /// <summary>
        /// True only when is_supervisor is exactly 1. Any other value, such as 2, counts as not a
        /// supervisor.
        /// </summary>
        public bool IsSupervisor => is_supervisor == 1;
    }

    /// <summary>A work day of the crew.</summary>
    [Table("operacion")]
    public class Operacion
    {
        public enum Status
        {
            Iniciada = 1,
            Finalizada = 2
        }

        /// <summary>
        /// Null until SQLite assigns the id on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? operacion_id { get; set; }
        public int cuadrilla_id { get; set; }
        public int user_id { get; set; }
        /// <summary>
        /// Dates are stored as text. Their format is whatever the writer of the row uses.
        /// </summary>
        public string fecha_inicio { get; set; }
        public string fecha_fin { get; set; }
        public int estatus { get; set; }
        public int indicator { get; set; }

        /// <summary>
        /// The cast does not check the value. For example, 0 gives an unnamed Status and does not
        /// throw.
        /// </summary>
        public Status Estatus => (Status)estatus;
    }
}
