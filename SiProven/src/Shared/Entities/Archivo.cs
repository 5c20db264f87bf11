using Newtonsoft.Json;
using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>A file attached to an activity, table archivo.</summary>
    [Table("archivo")]
    public class Archivo
    {
        public const int ACTIVE = 1;

        /// <summary>What happened when the crew tried to open the file.</summary>
        public enum Status
        {
            NotOpened = 0,
            Opened = 1,
            NotFound = 2,
            Error = 3,
            NetworkError = 4,
            OpenedCorrect = 5,
            OpenedIncorrrect = 6
        }

        [PrimaryKey]
        public int? archivo_id { get; set; }
        public int actividad_id { get; set; }
        public int status { get; set; }
        public string filename { get; set; }
        public string descripcion { get; set; }
        public string localfilename { get; set; }
        public Status opened_status { get; set; }
        public string opened_date { get; set; }
    }

    /// <summary>A photo or file waiting to be uploaded, table imagenes.</summary>
    [Table("imagenes")]
    public class Imagen
    {
        [PrimaryKey, AutoIncrement]
        public int imagen_id { get; set; }
        public int actividad_id { get; set; }
        public int? pregunta_id { get; set; }
        public int proceso_id { get; set; }
        public int proceso_actividad { get; set; }
        public string proceso_actividad_nombre { get; set; }
        public string imagen_ruta { get; set; }
        public long imagen_tamano { get; set; }
        public int user_id { get; set; }
        /// <summary>0 pending, 1 sent, 2 file missing.</summary>
        public int sync { get; set; }
        public int is_completa { get; set; }
        public int is_actividad_evidencia { get; set; }
        public string fecha { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }

        /// <summary>Added in the survey and not inserted yet.</summary>
        [Ignore, JsonIgnore]
        public bool nueva { get; set; }

        /// <summary>Marked for deletion in the survey.</summary>
        [Ignore, JsonIgnore]
        public bool se_elimina { get; set; }
    }

    /// <summary>A monitoring sample (battery, network, position), table monitor.</summary>
    [Table("monitor")]
    public class Monitor
    {
        /// <summary>Event that produced the sample (tipoevento).</summary>
        public enum Type
        {
            Monitoreo = 1,
            InicioOperacion = 2,
            FinOperacion = 3,
            FinEncuesta = 4
        }

        /// <summary>Network in use (tipo_red).</summary>
        public enum NetWork
        {
            None = 0,
            WiFi = 1,
            Mobile = 2
        }

        [PrimaryKey, AutoIncrement]
        public int monitor_id { get; set; }
        public string fecha { get; set; }
        public int bateria { get; set; }
        public int level { get; set; }
        public int scale { get; set; }
        public int cuadrilla_id { get; set; }
        public int user_id { get; set; }
        public int datos_celular { get; set; }
        public int gps { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int tipo_red { get; set; }
        public int tipoevento { get; set; }
        public int accuracy { get; set; }
        public int indicator { get; set; }
        public string version { get; set; }
        public int sync { get; set; }
    }
}
