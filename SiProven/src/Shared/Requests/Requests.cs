using System.Collections.Generic;
using SiProVen.Shared.Entities;
using SQLite;

namespace SiProVen.Shared.Requests
{
    /// <summary>An error report waiting to be sent (SetError), table errors.</summary>
    [Table("errors")]
    public class ErrorRequest
    {
        /// <summary>Where the error happened.</summary>
        public enum Code
        {
            CustomException = 1,
            InfoActividad = 2,
            CheckIns = 3,
            CheckOuts = 4,
            ProcesosActividad = 5,
            FinSync = 6,
            Monitor = 7,
            SubirArchivo = 8
        }

        [PrimaryKey, AutoIncrement]
        public int error_id { get; set; }
        public Code codigo { get; set; }
        public string mensaje { get; set; }
        public string stack_trace { get; set; }
        public string fecha { get; set; }
        public int user_id { get; set; }
        public int sync { get; set; }
    }

    /// <summary>An activity created on the device, waiting for its server id (SetActividad).</summary>
    [Table("set_activity_request")]
    public class SetActivityRequest
    {
        [PrimaryKey]
        public int actividad_id { get; set; }
        public int punto_venta_id { get; set; }
        public int? servicio_id { get; set; }
        public int cuadrilla_id { get; set; }
        public int user_id { get; set; }
        public int is_tarea { get; set; }
        public string nombre_tarea { get; set; }
        public string fecha_planeada { get; set; }
        public int sync { get; set; }
    }

    /// <summary>A photo pending upload (table pendings).</summary>
    [Table("pendings")]
    public class PhotoRequest
    {
        [PrimaryKey]
        public int imagen_id { get; set; }
        public int sync { get; set; }
    }

    /// <summary>Body of Login.</summary>
    public class Cls_LoginRequest
    {
        public string username { get; set; }
        public string password { get; set; }
        public string first_access { get; set; }
        public string imei { get; set; }
        public string brand { get; set; }
        public string device { get; set; }
        public string id { get; set; }
        public string model { get; set; }
        public string product { get; set; }
        public string sdk { get; set; }
        public string release { get; set; }
        public string version { get; set; }
        public string code { get; set; }
    }

    /// <summary>A check-in or check-out sent by SetCheck.</summary>
    public class CheckInActividad
    {
        public int actividad_id { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public int accuracy { get; set; }
        public int is_rechazo_cuadrilla { get; set; }
        public string motivo { get; set; }
        public int out_of_store { get; set; }
        public string fecha { get; set; }
    }

    /// <summary>The answers of one process of one activity, sent by SetInfoActividad.</summary>
    public class InfoActividad
    {
        public int actividad_id { get; set; }
        public int proceso_id { get; set; }
        public int proceso_actividad { get; set; }
        public string proceso_actividad_nombre { get; set; }
        /// <summary>{archivo_id, opened_status, opened_date} of the activity's files.</summary>
        public List<object> archivos { get; set; } = new List<object>();
        public List<InfoPregunta> preguntas { get; set; } = new List<InfoPregunta>();
    }

    public class InfoPregunta
    {
        public int pregunta_id { get; set; }
        public string valor { get; set; }
        public int? respuesta_id { get; set; }
        public int proceso_actividad { get; set; }
        public List<InfoOpcion> opciones { get; set; } = new List<InfoOpcion>();
    }

    public class InfoOpcion
    {
        public int opcion_id { get; set; }
    }

    /// <summary>A chosen option and its upload form.</summary>
    public class InfoOpcionGeneral
    {
        public Opcion opcion { get; set; }
        public List<InfoOpcion> info { get; set; }
    }

    /// <summary>What an upload sends: the answers and the activities they belong to.</summary>
    public class DataUploadResult
    {
        public List<InfoActividad> UploadData { get; set; }
        public List<Actividad> Activities { get; set; }
    }
}
