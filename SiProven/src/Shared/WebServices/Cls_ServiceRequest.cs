// The app's web-service client. Every call is one POST to http://app.example/mobile/<path> with a
// JSON body (Newtonsoft; enums written by name), answered with the JSON envelope
//     {"Status": {"Code": "Ok" | "NoData" | "Data" | "Error", "Description": "..."}, "Result": <T>}
// (Code may also be its number 0..3). Property names are those of the C# types (snake_case);
// enums inside bodies are written by name (e.g. archivos[].opened_status "Opened", codigo "CheckIns",
// information "Catalogos"), dates as yyyy-MM-ddTHH:mm:ss (Monitor.fecha as yyyy-MM-ddTHH:mm:ss.fffZ).
//
//   path                 body                                              Result
//   Login                Cls_LoginRequest {username, password, first_access, imei, brand, device,
//                        id, model, product, sdk, release, version, code}  User (Code "Data" on success)
//   GetUserActive        {user_id, imei}                                   {Estatus: bool}
//   ForceSync            {user_id}                                         {actividades: [int]}
//   SetActividad         SetActivityRequest {actividad_id, punto_venta_id, servicio_id, cuadrilla_id,
//                        user_id, is_tarea, nombre_tarea, fecha_planeada, sync}   {actividad_id: int}
//   SetInfoActividad     {user_id, actividades: [InfoActividad {actividad_id, proceso_id,
//                        proceso_actividad, proceso_actividad_nombre, archivos: [{archivo_id,
//                        opened_status, opened_date}], preguntas: [InfoPregunta {pregunta_id, valor,
//                        respuesta_id, proceso_actividad, opciones: [{opcion_id}]}]}]}   -
//   SetCheckIn           {user_id, actividades: [CheckInActividad {actividad_id, latitude, longitude,
//   SetCheckOut           accuracy, is_rechazo_cuadrilla, motivo, out_of_store, fecha}]}   -
//   SetProcesosActividad {procesos: [ProcesoActividad (all columns)]}       -
//   SetMonitor           {user_id, monitores: [Monitor (all columns)]}      -
//   UploadPhoto          Imagen (all columns) + {archivo: file name, contenido: file bytes, base64}   -
//   SetError             ErrorRequest {error_id, codigo, mensaje, stack_trace, fecha, user_id, sync}   -
//   GetCatalogos         {user_id}                                         InfoCatalogos
//   GetProcesos          {user_id}                                         InfoProcesos
//   GetActividades       {user_id}                                         InfoActividades
//   SetFechaSync         {user_id, information: "Catalogos" | "Procesos" | "Actividades"}   -
//   Download             {filename}                                        the file's bytes (no envelope);
//                        saved to DownloadDirectory (the app's download folder, where it looks for a
//                        local copy; unset: <Personal folder>/SiProVen/Downloads/) + <filename>, the path returned
//   ("-": the app reads only Status; success is Code "Ok".)
//   InfoCatalogos   {clientes, pdv, estados, municipios, cuadrillas, servicios, cadenas} (entity rows)
//   InfoProcesos    {procesos: [ProcesoPDV], preguntas: [Pregunta], opciones: [Opcion], catalogos: [Catalogo]}
//                   (Pregunta.tipo_respuesta_id = the value of Pregunta.Type; formula syntax in Expressions.cs)
//   InfoActividades {actividades: [Actividad], archivos: [Archivo]}
//
// A call that cannot reach the server (connection error, timeout, cancellation) returns null.
// A reply that is not an envelope gives Code Error with the HTTP status as Description.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Requests;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProVen.Shared.WebServices
{
    public class Cls_ServiceRequest
    {
        public enum Check
        {
            CheckIn,
            CheckOut
        }

        public enum Information
        {
            Catalogos,
            Procesos,
            Actividades
        }

        private static readonly Uri BaseAddress = new Uri("http://app.example/mobile/");

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };

        private readonly object gate = new object();
        private HttpClient client;
        private HttpMessageHandler clientHandler;

        private Cls_ServiceRequest()
        {
        }

        public static Cls_ServiceRequest Instance { get; } = new Cls_ServiceRequest();

        /// <summary>The handler of the one HttpClient (the system proxy applies by default).</summary>
        public static HttpMessageHandler Handler { get; set; } = new SocketsHttpHandler { UseProxy = true };

        /// <summary>The folder Download saves to, asked at each download (set by the app).</summary>
        public static Func<string> DownloadDirectory { get; set; }

        private HttpClient Client
        {
            get
            {
                lock (gate)
                {
                    if (client == null || clientHandler != Handler)
                    {
                        client = new HttpClient(Handler, false) { BaseAddress = BaseAddress };
                        clientHandler = Handler;
                    }
                    return client;
                }
            }
        }

        public Task<Cls_ServiceResponse<User>> Login(Cls_LoginRequest request, CancellationTokenSource cts)
        {
            return Post<User>("Login", request, cts);
        }

        public Task<Cls_ServiceResponse<UserActiveResponse>> GetUserActive(int userId, string imei, CancellationTokenSource cts)
        {
            return Post<UserActiveResponse>("GetUserActive", new { user_id = userId, imei }, cts);
        }

        public Task<Cls_ServiceResponse<ForceSyncResponse>> ForceSync(int userId, CancellationTokenSource cts)
        {
            return Post<ForceSyncResponse>("ForceSync", new { user_id = userId }, cts);
        }

        public Task<Cls_ServiceResponse<SetActividadResponse>> SetActividad(SetActivityRequest request, CancellationTokenSource cts)
        {
            return Post<SetActividadResponse>("SetActividad", request, cts);
        }

        public Task<Cls_ServiceResponse<object>> SetInfoActividad(List<InfoActividad> actividades, int userId, CancellationTokenSource cts)
        {
            return Post<object>("SetInfoActividad", new { user_id = userId, actividades }, cts);
        }

        public Task<Cls_ServiceResponse<object>> SetCheck(Check check, List<CheckInActividad> actividades, int userId, CancellationTokenSource cts)
        {
            return Post<object>("Set" + check, new { user_id = userId, actividades }, cts);
        }

        public Task<Cls_ServiceResponse<object>> SetProcesosActividad(List<ProcesoActividad> procesos, CancellationTokenSource cts)
        {
            return Post<object>("SetProcesosActividad", new { procesos }, cts);
        }

        public Task<Cls_ServiceResponse<object>> SetMonitor(List<Monitor> monitores, int userId, CancellationTokenSource cts)
        {
            return Post<object>("SetMonitor", new { user_id = userId, monitores }, cts);
        }

        /// <summary>Sends the image's row and its file (read from imagen_ruta).</summary>
        public async Task<Cls_ServiceResponse<object>> UploadPhoto(Imagen imagen, CancellationTokenSource cts)
        {
            var body = JObject.FromObject(imagen, JsonSerializer.Create(Settings));
            body["archivo"] = Path.GetFileName(imagen.imagen_ruta);
            body["contenido"] = Convert.ToBase64String(await File.ReadAllBytesAsync(imagen.imagen_ruta));
            return await Post<object>("UploadPhoto", body, cts);
        }

        public Task<Cls_ServiceResponse<object>> SetError(ErrorRequest request, CancellationTokenSource cts)
        {
            return Post<object>("SetError", request, cts);
        }

        public Task<Cls_ServiceResponse<T>> Get<T>(Information information, int userId, CancellationTokenSource cts)
        {
            return Post<T>("Get" + information, new { user_id = userId }, cts);
        }

        public Task SetFechaSync(int userId, Information information, CancellationTokenSource cts)
        {
            return Post<object>("SetFechaSync", new { user_id = userId, information }, cts);
        }

        /// <summary>
        /// Downloads a file; returns its local path, or null when the server cannot be reached.
        /// An HTTP error status throws (its message holds the status code).
        /// </summary>
        public async Task<string> Download(string file, IProgress<DownloadBytesProgress> progress)
        {
            try
            {
                using (var content = Json(new { filename = file }))
                using (var request = new HttpRequestMessage(HttpMethod.Post, "Download") { Content = content })
                using (var response = await Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    var total = response.Content.Headers.ContentLength ?? -1;
                    var directory = DownloadDirectory?.Invoke() ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "SiProVen", "Downloads");
                    Directory.CreateDirectory(directory);
                    var path = Path.Combine(directory, Path.GetFileName(file));
                    using (var input = await response.Content.ReadAsStreamAsync())
                    using (var output = File.Create(path))
                    {
                        var buffer = new byte[81920];
                        long received = 0;
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            await output.WriteAsync(buffer, 0, read);
                            received += read;
                            progress?.Report(new DownloadBytesProgress(received, total));
                        }
                        if (total < 0)
                        {
                            progress?.Report(new DownloadBytesProgress(received, received));
                        }
                    }
                    return path;
                }
            }
            catch (HttpRequestException e) when (e.StatusCode == null)
            {
                return null;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        private async Task<Cls_ServiceResponse<T>> Post<T>(string path, object body, CancellationTokenSource cts)
        {
            try
            {
                using (var content = Json(body))
                using (var response = await Client.PostAsync(path, content, cts?.Token ?? CancellationToken.None))
                {
                    var text = await response.Content.ReadAsStringAsync();
                    Cls_ServiceResponse<T> envelope = null;
                    try
                    {
                        envelope = JsonConvert.DeserializeObject<Cls_ServiceResponse<T>>(text, Settings);
                    }
                    catch (JsonException)
                    {
                    }
                    if (envelope?.Status == null)
                    {
                        envelope = new Cls_ServiceResponse<T>
                        {
                            Status = new ResultStatus
                            {
                                Code = ResultStatus.ResultCode.Error,
                                Description = $"HTTP {(int)response.StatusCode} {response.ReasonPhrase}"
                            }
                        };
                    }
                    return envelope;
                }
            }
            catch (HttpRequestException)
            {
                return null;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        private static StringContent Json(object body)
        {
            return new StringContent(JsonConvert.SerializeObject(body, Settings), Encoding.UTF8, "application/json");
        }
    }
}
