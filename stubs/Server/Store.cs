// Stand-in for the web service's database: the seed (seed.json) plus what the app uploaded (<data>/state.json, <data>/uploads/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Requests;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProven.Server
{
    /// <summary>A user of the seed: credentials, active flag and the User that Login answers.</summary>
    public class SeedUser
    {
        public string username { get; set; }
        public string password { get; set; }
        public bool activo { get; set; }
        public User user { get; set; }
    }

    /// <summary>seed.json. Each activity carries "dias" (days from the server's start) and may use "{fecha}".</summary>
    public class Seed
    {
        public List<SeedUser> usuarios { get; set; } = new List<SeedUser>();
        public List<Cuadrilla> cuadrillas { get; set; } = new List<Cuadrilla>();
        public List<Cliente> clientes { get; set; } = new List<Cliente>();
        public List<Cadena> cadenas { get; set; } = new List<Cadena>();
        public List<Estado> estados { get; set; } = new List<Estado>();
        public List<Municipio> municipios { get; set; } = new List<Municipio>();
        public List<PuntoVenta> pdv { get; set; } = new List<PuntoVenta>();
        public List<Servicio> servicios { get; set; } = new List<Servicio>();
        public List<ProcesoPDV> procesos { get; set; } = new List<ProcesoPDV>();
        public List<Pregunta> preguntas { get; set; } = new List<Pregunta>();
        public List<Opcion> opciones { get; set; } = new List<Opcion>();
        public List<Catalogo> catalogos { get; set; } = new List<Catalogo>();
        public List<JObject> actividades { get; set; } = new List<JObject>();
        public List<Archivo> archivos { get; set; } = new List<Archivo>();
        public List<int> force_sync { get; set; } = new List<int>();
    }

    /// <summary>One uploaded item with who sent it and when.</summary>
    public class Recibido<T>
    {
        public int user_id { get; set; }
        public string recibido { get; set; }
        /// <summary>UploadPhoto: the saved file, relative to the data folder.</summary>
        public string archivo { get; set; }
        public T datos { get; set; }
    }

    /// <summary>Everything the app uploaded (state.json).</summary>
    public class State
    {
        public List<Actividad> creadas { get; set; } = new List<Actividad>();
        /// <summary>"user_id/device actividad_id" -> server id given by SetActividad.</summary>
        public Dictionary<string, int> ids_dispositivo { get; set; } = new Dictionary<string, int>();
        public List<Recibido<InfoActividad>> respuestas { get; set; } = new List<Recibido<InfoActividad>>();
        public List<Recibido<CheckInActividad>> check_ins { get; set; } = new List<Recibido<CheckInActividad>>();
        public List<Recibido<CheckInActividad>> check_outs { get; set; } = new List<Recibido<CheckInActividad>>();
        public List<ProcesoActividad> procesos { get; set; } = new List<ProcesoActividad>();
        public List<Monitor> monitores { get; set; } = new List<Monitor>();
        public List<ErrorRequest> errores { get; set; } = new List<ErrorRequest>();
        public List<Recibido<Imagen>> fotos { get; set; } = new List<Recibido<Imagen>>();
        /// <summary>"user_id/Catalogos|Procesos|Actividades" -> date of the last SetFechaSync.</summary>
        public Dictionary<string, string> fechas_sync { get; set; } = new Dictionary<string, string>();
        /// <summary>ForceSync ids whose data has arrived since.</summary>
        public List<int> forzadas_recibidas { get; set; } = new List<int>();
    }

    /// <summary>A request the service refuses; its message is the envelope's Description.</summary>
    public class Refusal : Exception
    {
        public Refusal(string message) : base(message)
        {
        }
    }

    public class Store
    {
        /// <summary>The client's settings (enums by name); dates stay strings.</summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() },
            DateParseHandling = DateParseHandling.None
        };

        public static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        private readonly List<Actividad> seedActividades = new List<Actividad>();

        public Store(string seedFile, string filesDir, string dataDir)
        {
            FilesDir = filesDir;
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(DataDir, "uploads"));
            Seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile), Settings);
            var today = DateTime.Today;
            foreach (var item in Seed.actividades)
            {
                var fecha = today.AddDays((int)item["dias"]).ToString("yyyy-MM-dd");
                var actividad = JsonConvert.DeserializeObject<Actividad>(item.ToString().Replace("{fecha}", fecha), Settings);
                actividad.fecha_planeada = fecha;
                seedActividades.Add(actividad);
            }
            var stateFile = Path.Combine(DataDir, "state.json");
            State = File.Exists(stateFile) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(stateFile), Settings) : new State();
        }

        public Seed Seed { get; }
        public State State { get; }
        public string FilesDir { get; }
        public string DataDir { get; }

        public void Save()
        {
            var file = Path.Combine(DataDir, "state.json");
            File.WriteAllText(file + ".tmp", JsonConvert.SerializeObject(State, Formatting.Indented, Settings));
            File.Move(file + ".tmp", file, true);
        }

        public SeedUser User(int userId)
        {
            return Seed.usuarios.FirstOrDefault(u => u.user.user_id == userId) ?? throw new Refusal($"Usuario {userId} no existe");
        }

        /// <summary>The seed's activities and those created by SetActividad, with the check-ins/outs received applied.</summary>
        public List<Actividad> Actividades()
        {
            var list = seedActividades.Concat(State.creadas).Select(Copy).ToList();
            foreach (var check in State.check_ins)
            {
                var a = list.FirstOrDefault(x => x.actividad_id == check.datos.actividad_id);
                if (a == null)
                {
                    continue;
                }
                a.fecha_real_inicio = check.datos.fecha;
                a.latitude_check_in = check.datos.latitude;
                a.longitude_check_in = check.datos.longitude;
            }
            foreach (var check in State.check_outs)
            {
                var a = list.FirstOrDefault(x => x.actividad_id == check.datos.actividad_id);
                if (a == null)
                {
                    continue;
                }
                a.fecha_real_final = check.datos.fecha;
                a.latitude_check_out = check.datos.latitude;
                a.longitude_check_out = check.datos.longitude;
                a.motivo = check.datos.motivo;
                a.is_rechazo_cuadrilla = check.datos.is_rechazo_cuadrilla;
                a.out_of_store = check.datos.out_of_store;
                a.autorizada = (int)Finalizada.FORZADA;
                a.completed = 1;
            }
            return list;
        }

        /// <summary>The seed's files with the last opened status the app reported.</summary>
        public List<Archivo> Archivos()
        {
            var list = Seed.archivos.Select(Copy).ToList();
            foreach (var reported in State.respuestas.SelectMany(r => r.datos.archivos ?? new List<object>()))
            {
                var status = JObject.FromObject(reported, Serializer).ToObject<Archivo>(Serializer);
                var archivo = list.FirstOrDefault(a => a.archivo_id == status.archivo_id);
                if (archivo != null)
                {
                    archivo.opened_status = status.opened_status;
                    archivo.opened_date = status.opened_date;
                }
            }
            return list;
        }

        /// <summary>Refuses ids that are no activity of the user's crew.</summary>
        public void CheckActividades(SeedUser user, IEnumerable<int> ids)
        {
            var known = Actividades().Where(a => a.cuadrilla_id == user.user.cuadrilla_id).Select(a => a.actividad_id.Value).ToHashSet();
            var unknown = ids.Where(id => !known.Contains(id)).ToList();
            if (unknown.Count > 0)
            {
                throw new Refusal($"Actividad {string.Join(",", unknown)} no existe en la cuadrilla {user.user.cuadrilla_id}");
            }
        }

        /// <summary>Notes that data of a ForceSync activity has arrived.</summary>
        public void Received(IEnumerable<int> ids)
        {
            State.forzadas_recibidas.AddRange(ids.Where(id => Seed.force_sync.Contains(id) && !State.forzadas_recibidas.Contains(id)));
        }

        public static void Upsert<T>(List<T> list, T item, Func<T, string> key)
        {
            list.RemoveAll(x => key(x) == key(item));
            list.Add(item);
        }

        public static Recibido<T> Of<T>(int userId, T datos, string archivo = null)
        {
            return new Recibido<T> { user_id = userId, recibido = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), archivo = archivo, datos = datos };
        }

        private static T Copy<T>(T item)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item, Settings), Settings);
        }
    }
}
