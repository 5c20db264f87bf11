using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>
    /// A visit (or a task when is_tarea = 1) planned for a crew, table actividad.
    /// </summary>
    [Table("actividad")]
    public class Actividad
    {
        /// <summary>How a date/position was obtained (stored in the indicator columns).</summary>
        public enum DateStatus
        {
            System = 0,
            GPS = 1
        }

        /// <summary>Meaning of the autorizada column.</summary>
        public enum Status
        {
            Pendiente = 0,
            Reportada = 4
        }

        [PrimaryKey]
        public int? actividad_id { get; set; }
        public int actividad_server_id { get; set; }
        public int? cliente_id { get; set; }
        public int? punto_venta_id { get; set; }
        public int cuadrilla_id { get; set; }
        public int? servicio_id { get; set; }
        public int status { get; set; }
        public int sync { get; set; }
        public int is_tarea { get; set; }
        public int is_local { get; set; }
        public int autorizada { get; set; }
        public int completed { get; set; }
        /// <summary>Comma-separated proceso ids, or empty to take the client/chain processes.</summary>
        public string procesos { get; set; }
        public string fecha_planeada { get; set; }
        public string fecha_real_inicio { get; set; }
        public string fecha_real_final { get; set; }
        public string nombre_tarea { get; set; }
        public string observaciones { get; set; }
        public double? latitude_check_in { get; set; }
        public double? longitude_check_in { get; set; }
        public double? latitude_check_out { get; set; }
        public double? longitude_check_out { get; set; }
        public int indicator { get; set; }
        public string motivo { get; set; }
        public int is_rechazo_cuadrilla { get; set; }
        public int out_of_store { get; set; }
        public bool first_time { get; set; }
        public bool sync_check_in { get; set; }
        public bool sync_check_out { get; set; }
        public string check_in_photo_evidence { get; set; }
        public string check_in_photo_fecha { get; set; }
        public double check_in_photo_latitude { get; set; }
        public double check_in_photo_longitude { get; set; }

        public bool IsTarea => is_tarea == 1;

        public bool IsLocal => is_local == 1;

        public bool HasServerId => actividad_server_id != 0;

        /// <summary>Visits created on the device (is_local) are the unplanned ones.</summary>
        public SiNo IsNoProgramada => is_local == 1 ? SiNo.Si : SiNo.No;

        public Status Autorizada => (Status)autorizada;
    }

    /// <summary>
    /// Values written back to an activity by QueryDispatcher.UpdateActivityInfo.
    /// </summary>
    public class ActividadInfo
    {
        public int actividad_id { get; set; }
        public int autorizada { get; set; }
        public string fechaCheckIn { get; set; }
        public string fechaCheckOut { get; set; }
        public double? latitudeCheckIn { get; set; }
        public double? longitudeCheckIn { get; set; }
        public double? latitudeCheckOut { get; set; }
        public double? longitudeCheckOut { get; set; }
    }
}
