using System.Collections.Generic;
using SiProVen.Shared.Entities;

namespace SiProVen.Shared.WebServices
{
    /// <summary>The envelope of every web-service reply.</summary>
    public class Cls_ServiceResponse<T>
    {
        public ResultStatus Status { get; set; }
        public T Result { get; set; }
    }

    public class ResultStatus
    {
        /// <summary>
        /// Values follow declaration order: Ok 0, NoData 1, Data 2, Error 3. Reordering changes the
        /// meaning of any numeric code.
        /// </summary>
        public enum ResultCode
        {
            Ok,
            NoData,
            Data,
            Error
        }

        public ResultCode Code { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Progress of Download.</summary>
    public class DownloadBytesProgress
    {
        public DownloadBytesProgress(long bytesReceived, long totalBytes)
        {
            // The double cast avoids integer division. For example, 512 of 2048 bytes gives 0.25.
            // A total of 0 or less gives 0, not a division by zero. The result is not clamped, so
            // more bytes than the total gives a value above 1.
            PercentComplete = totalBytes > 0 ? (double)bytesReceived / totalBytes : 0d;
        }

        /// <summary>0 to 1 (0 while the size is unknown).</summary>
        public double PercentComplete { get; }
    }

    /// <summary>Result of GetUserActive.</summary>
    public class UserActiveResponse
    {
        public bool Estatus { get; set; }
    }

    /// <summary>Result of ForceSync: the activity ids the server wants uploaded again.</summary>
    public class ForceSyncResponse
    {
        /// <summary>
        /// Starts empty, so an instance whose list is never set has no ids rather than null. An
        /// explicit null assignment still makes it null.
        /// </summary>
        public List<int> actividades { get; set; } = new List<int>();
    }

    /// <summary>Result of SetActividad: the server id of the activity.</summary>
    public class SetActividadResponse
    {
        public int actividad_id { get; set; }
    }

    /// <summary>Result of GetCatalogos.</summary>
    public class InfoCatalogos
    {
        /// <summary>
        /// Every list starts empty for the same reason: an instance whose list is never set has no
        /// items rather than null.
        /// </summary>
        public List<Cliente> clientes { get; set; } = new List<Cliente>();
        public List<PuntoVenta> pdv { get; set; } = new List<PuntoVenta>();
        public List<Estado> estados { get; set; } = new List<Estado>();
        public List<Municipio> municipios { get; set; } = new List<Municipio>();
        public List<Cuadrilla> cuadrillas { get; set; } = new List<Cuadrilla>();
        public List<Servicio> servicios { get; set; } = new List<Servicio>();
        public List<Cadena> cadenas { get; set; } = new List<Cadena>();
    }

    /// <summary>Result of GetProcesos.</summary>
    public class InfoProcesos
    {
        public List<ProcesoPDV> procesos { get; set; } = new List<ProcesoPDV>();
        public List<Pregunta> preguntas { get; set; } = new List<Pregunta>();
        public List<Opcion> opciones { get; set; } = new List<Opcion>();
        public List<Catalogo> catalogos { get; set; } = new List<Catalogo>();
    }

    /// <summary>Result of GetActividades.</summary>
    public class InfoActividades
    {
        public List<Actividad> actividades { get; set; } = new List<Actividad>();
        public List<Archivo> archivos { get; set; } = new List<Archivo>();
    }
}
