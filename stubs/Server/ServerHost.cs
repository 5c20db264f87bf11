// Stand-in for the app's web service (http://app.example/mobile/): answers every call of Cls_ServiceRequest and DownloadHelper's getFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Requests;
using SiProVen.Shared.WebServices;
using Monitor = SiProVen.Shared.Entities.Monitor;

namespace SiProven.Server
{
    using Handler = Func<JObject, List<string>, Cls_ServiceResponse<object>>;

    public static class ServerHost
    {
        /// <summary>
        /// Starts the service. args as on the command line: --urls (default http://127.0.0.1:0) and
        /// --data (default stubs/Server/.data, or .data beside the assembly). Returns the app (stop it
        /// with StopAsync/DisposeAsync) and its base URL, e.g. http://127.0.0.1:41234.
        /// </summary>
        public static async Task<(WebApplication app, string url)> StartAsync(string[] args)
        {
            var baseDir = Path.GetDirectoryName(typeof(ServerHost).Assembly.Location);
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args ?? new string[0], ContentRootPath = baseDir });
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:0");
            }
            var store = new Store(Path.Combine(baseDir, "seed.json"), Path.Combine(baseDir, "files"), builder.Configuration["data"] ?? DefaultDataDir(baseDir));
            var app = builder.Build();
            Map(app, store);
            await app.StartAsync();
            return (app, app.Urls.First());
        }

        /// <summary>In-process start on 127.0.0.1 (port 0 = any free port).</summary>
        public static Task<(WebApplication app, string url)> StartAsync(string dataDir = null, int port = 0)
        {
            var args = new List<string> { "--urls", $"http://127.0.0.1:{port}" };
            if (dataDir != null)
            {
                args.AddRange(new[] { "--data", dataDir });
            }
            return StartAsync(args.ToArray());
        }

        private static string DefaultDataDir(string baseDir)
        {
            for (var dir = new DirectoryInfo(baseDir); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Server.csproj")))
                {
                    return Path.Combine(dir.FullName, ".data");
                }
            }
            return Path.Combine(baseDir, ".data");
        }

        private static void Map(WebApplication app, Store store)
        {
            // One line per request: method, path, user, counts.
            app.Use(async (ctx, next) =>
            {
                var log = new List<string>();
                ctx.Items["log"] = log;
                await next();
                var line = $"{ctx.Request.Method} {ctx.Request.Path} {string.Join(" ", log)}".TrimEnd();
                Console.WriteLine(ctx.Response.StatusCode == 200 ? line : $"{line} status={ctx.Response.StatusCode}");
            });
            foreach (var call in Calls(store))
            {
                app.MapPost("/mobile/" + call.Key, ctx => Answer(ctx, store, call.Value));
            }
            app.MapPost("/mobile/Download", async ctx => await SendFile(ctx, store, (string)(await Body(ctx))["filename"]));
            app.MapGet("/mobile/getFile", ctx => SendFile(ctx, store, ctx.Request.Query["filename"]));
        }

        private static async Task<JObject> Body(HttpContext ctx)
        {
            var text = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JsonConvert.DeserializeObject<JObject>(text, Store.Settings);
        }

        private static async Task Answer(HttpContext ctx, Store store, Handler handler)
        {
            var log = (List<string>)ctx.Items["log"];
            Cls_ServiceResponse<object> reply;
            try
            {
                var body = await Body(ctx);
                lock (store)
                {
                    reply = handler(body, log);
                }
            }
            catch (Refusal e)
            {
                log.Add($"refused: {e.Message}");
                reply = Reply(ResultStatus.ResultCode.Error, null, e.Message);
            }
            catch (Exception e)
            {
                log.Add($"bad request: {e.Message}");
                ctx.Response.StatusCode = 400;
                reply = Reply(ResultStatus.ResultCode.Error, null, e.Message);
            }
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(JsonConvert.SerializeObject(reply, Store.Settings));
        }

        private static async Task SendFile(HttpContext ctx, Store store, string filename)
        {
            var log = (List<string>)ctx.Items["log"];
            var path = Path.Combine(store.FilesDir, Path.GetFileName(filename ?? string.Empty));
            if (string.IsNullOrEmpty(filename) || !File.Exists(path))
            {
                log.Add($"filename={filename} not found");
                ctx.Response.StatusCode = 404;
                return;
            }
            var length = new FileInfo(path).Length;
            log.Add($"filename={filename} bytes={length}");
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength = length;
            await ctx.Response.SendFileAsync(path);
        }

        private static Cls_ServiceResponse<object> Reply(ResultStatus.ResultCode code, object result, string description = null)
        {
            return new Cls_ServiceResponse<object> { Status = new ResultStatus { Code = code, Description = description }, Result = result };
        }

        private static Cls_ServiceResponse<object> Ok(string description, object result = null)
        {
            return Reply(ResultStatus.ResultCode.Ok, result, description);
        }

        private static T Read<T>(JObject body, string name)
        {
            var token = body[name] ?? throw new Refusal($"Falta {name}");
            return token.ToObject<T>(Store.Serializer);
        }

        private static Dictionary<string, Handler> Calls(Store store)
        {
            var seed = store.Seed;
            var state = store.State;

            SeedUser UserOf(JObject body, List<string> log)
            {
                var id = Read<int>(body, "user_id");
                log.Add($"user={id}");
                return store.User(id);
            }

            Handler checks(List<Recibido<CheckInActividad>> target) => (body, log) =>
            {
                var user = UserOf(body, log);
                var list = Read<List<CheckInActividad>>(body, "actividades");
                store.CheckActividades(user, list.Select(c => c.actividad_id));
                list.ForEach(c => Store.Upsert(target, Store.Of(user.user.user_id, c), r => r.datos.actividad_id.ToString()));
                store.Received(list.Select(c => c.actividad_id));
                store.Save();
                log.Add($"actividades={list.Count}");
                return Ok($"{list.Count} actividades recibidas");
            };

            return new Dictionary<string, Handler>
            {
                ["Login"] = (body, log) =>
                {
                    var request = body.ToObject<Cls_LoginRequest>(Store.Serializer);
                    log.Add($"user={request.username}");
                    var found = seed.usuarios.FirstOrDefault(u => string.Equals(u.username, request.username?.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (found == null || found.password != request.password)
                    {
                        log.Add("wrong credentials");
                        return Reply(ResultStatus.ResultCode.Error, null, "Usuario o contraseña incorrectos");
                    }
                    var user = found.user;
                    log.Add($"user_id={user.user_id} cuadrilla={user.cuadrilla_id} supervisor={user.is_supervisor} debug={user.debug}");
                    return Reply(ResultStatus.ResultCode.Data, new User
                    {
                        user_id = user.user_id,
                        user_real_name = user.user_real_name,
                        cuadrilla_id = user.cuadrilla_id,
                        is_supervisor = user.is_supervisor,
                        debug = user.debug,
                        imei = user.imei ?? request.imei
                    });
                },
                ["GetUserActive"] = (body, log) =>
                {
                    var user = UserOf(body, log);
                    log.Add($"activo={user.activo}");
                    return Ok(null, new UserActiveResponse { Estatus = user.activo });
                },
                ["ForceSync"] = (body, log) =>
                {
                    var user = UserOf(body, log);
                    var crew = store.Actividades().Where(a => a.cuadrilla_id == user.user.cuadrilla_id).Select(a => a.actividad_id.Value).ToList();
                    var ids = seed.force_sync.Where(id => crew.Contains(id) && !state.forzadas_recibidas.Contains(id)).ToList();
                    log.Add($"actividades={ids.Count}");
                    return Ok(null, new ForceSyncResponse { actividades = ids });
                },
                ["SetActividad"] = (body, log) =>
                {
                    var request = body.ToObject<SetActivityRequest>(Store.Serializer);
                    log.Add($"user={request.user_id}");
                    var user = store.User(request.user_id);
                    var pdv = seed.pdv.FirstOrDefault(p => p.punto_venta_id == request.punto_venta_id)
                        ?? throw new Refusal($"Punto de venta {request.punto_venta_id} no existe");
                    var key = $"{request.user_id}/{request.actividad_id}";
                    if (!state.ids_dispositivo.TryGetValue(key, out var id))
                    {
                        id = Math.Max(5000, store.Actividades().Max(a => a.actividad_id.Value)) + 1;
                        state.creadas.Add(new Actividad
                        {
                            actividad_id = id,
                            cliente_id = pdv.cliente_id,
                            punto_venta_id = pdv.punto_venta_id,
                            cuadrilla_id = request.cuadrilla_id != 0 ? request.cuadrilla_id : user.user.cuadrilla_id,
                            servicio_id = request.servicio_id,
                            status = (int)Status.Activo,
                            is_tarea = request.is_tarea,
                            is_local = 1,
                            procesos = string.Empty,
                            nombre_tarea = request.nombre_tarea,
                            fecha_planeada = request.fecha_planeada
                        });
                        state.ids_dispositivo[key] = id;
                        store.Save();
                    }
                    log.Add($"actividad={request.actividad_id} -> {id}");
                    return Ok(null, new SetActividadResponse { actividad_id = id });
                },
                ["SetInfoActividad"] = (body, log) =>
                {
                    var user = UserOf(body, log);
                    var list = Read<List<InfoActividad>>(body, "actividades");
                    store.CheckActividades(user, list.Select(a => a.actividad_id));
                    list.ForEach(a => Store.Upsert(state.respuestas, Store.Of(user.user.user_id, a),
                        r => $"{r.datos.actividad_id}/{r.datos.proceso_id}/{r.datos.proceso_actividad}"));
                    store.Received(list.Select(a => a.actividad_id));
                    store.Save();
                    log.Add($"actividades={list.Count} preguntas={list.Sum(a => a.preguntas?.Count ?? 0)} archivos={list.Sum(a => a.archivos?.Count ?? 0)}");
                    return Ok($"{list.Count} procesos recibidos");
                },
                ["SetCheckIn"] = checks(state.check_ins),
                ["SetCheckOut"] = checks(state.check_outs),
                ["SetProcesosActividad"] = (body, log) =>
                {
                    var list = Read<List<ProcesoActividad>>(body, "procesos");
                    log.Add($"user={string.Join(",", list.Select(p => p.usuario_id).Distinct())}");
                    foreach (var group in list.GroupBy(p => p.usuario_id))
                    {
                        store.CheckActividades(store.User(group.Key), group.Select(p => p.actividad_id));
                    }
                    list.ForEach(p => Store.Upsert(state.procesos, p, x => $"{x.usuario_id}/{x.actividad_id}/{x.proceso_id}/{x.proceso_actividad_id}"));
                    store.Received(list.Select(p => p.actividad_id));
                    store.Save();
                    log.Add($"procesos={list.Count}");
                    return Ok($"{list.Count} procesos recibidos");
                },
                ["SetMonitor"] = (body, log) =>
                {
                    var user = UserOf(body, log);
                    var list = Read<List<Monitor>>(body, "monitores");
                    list.ForEach(m => Store.Upsert(state.monitores, m, x => $"{x.user_id}/{x.monitor_id}/{x.fecha}"));
                    store.Save();
                    log.Add($"monitores={list.Count}");
                    return Ok($"{list.Count} muestras recibidas");
                },
                ["UploadPhoto"] = (body, log) =>
                {
                    var imagen = body.ToObject<Imagen>(Store.Serializer);
                    log.Add($"user={imagen.user_id}");
                    store.User(imagen.user_id);
                    var archivo = Path.GetFileName(Read<string>(body, "archivo"));
                    var bytes = Convert.FromBase64String(Read<string>(body, "contenido"));
                    var saved = Path.Combine("uploads", imagen.actividad_id == -1
                        ? $"u{imagen.user_id}_db_{DateTime.Now:yyyyMMddHHmmss}_{archivo}"
                        : $"u{imagen.user_id}_a{imagen.actividad_id}_i{imagen.imagen_id}_{archivo}");
                    File.WriteAllBytes(Path.Combine(store.DataDir, saved), bytes);
                    Store.Upsert(state.fotos, Store.Of(imagen.user_id, imagen, saved), r => r.archivo);
                    store.Save();
                    log.Add($"actividad={imagen.actividad_id} pregunta={imagen.pregunta_id} evidencia={imagen.is_actividad_evidencia} archivo={saved} bytes={bytes.Length}");
                    return Ok($"{archivo} recibido");
                },
                ["SetError"] = (body, log) =>
                {
                    var error = body.ToObject<ErrorRequest>(Store.Serializer);
                    log.Add($"user={error.user_id} codigo={error.codigo}");
                    Store.Upsert(state.errores, error, e => $"{e.user_id}/{e.error_id}/{e.fecha}/{e.mensaje}");
                    store.Save();
                    return Ok("Error recibido");
                },
                ["GetCatalogos"] = (body, log) =>
                {
                    var crew = UserOf(body, log).user.cuadrilla_id;
                    var clientes = seed.clientes.Where(c => c.cuadrilla_id == crew).ToList();
                    var pdv = seed.pdv.Where(p => clientes.Any(c => c.cliente_id == p.cliente_id)).ToList();
                    var info = new InfoCatalogos
                    {
                        clientes = clientes,
                        pdv = pdv,
                        estados = seed.estados.Where(e => pdv.Any(p => p.estado_id == e.estado_id)).ToList(),
                        municipios = seed.municipios.Where(m => pdv.Any(p => p.municipio_id == m.municipio_id)).ToList(),
                        cuadrillas = seed.cuadrillas.Where(c => c.cuadrilla_id == crew).ToList(),
                        servicios = seed.servicios.Where(s => clientes.Any(c => c.cliente_id == s.cliente_id)).ToList(),
                        cadenas = seed.cadenas.Where(c => pdv.Any(p => p.cadena_id == c.cadena_id)).ToList()
                    };
                    log.Add($"clientes={info.clientes.Count} pdv={info.pdv.Count} estados={info.estados.Count} municipios={info.municipios.Count} " +
                        $"cuadrillas={info.cuadrillas.Count} servicios={info.servicios.Count} cadenas={info.cadenas.Count}");
                    return Ok(null, info);
                },
                ["GetProcesos"] = (body, log) =>
                {
                    var crew = UserOf(body, log).user.cuadrilla_id;
                    var clientes = seed.clientes.Where(c => c.cuadrilla_id == crew).Select(c => (int?)c.cliente_id).ToList();
                    var procesos = seed.procesos.Where(p => clientes.Contains(p.cliente_id)).ToList();
                    var preguntas = seed.preguntas.Where(q => procesos.Any(p => p.proceso_id == q.proceso_id)).ToList();
                    var catalogos = preguntas.Where(q => q.catalogo_id != null).Select(q => q.catalogo_id).Distinct().ToList();
                    var info = new InfoProcesos
                    {
                        procesos = procesos,
                        preguntas = preguntas,
                        opciones = seed.opciones.Where(o => preguntas.Any(q => q.pregunta_id == o.pregunta_id) || catalogos.Contains(o.catalogo_id ?? -1)).ToList(),
                        catalogos = seed.catalogos.Where(c => catalogos.Contains(c.catalogo_id)).ToList()
                    };
                    log.Add($"procesos={info.procesos.Count} preguntas={info.preguntas.Count} opciones={info.opciones.Count} catalogos={info.catalogos.Count}");
                    return Ok(null, info);
                },
                ["GetActividades"] = (body, log) =>
                {
                    var crew = UserOf(body, log).user.cuadrilla_id;
                    var actividades = store.Actividades().Where(a => a.cuadrilla_id == crew).ToList();
                    var archivos = store.Archivos().Where(f => actividades.Any(a => a.actividad_id == f.actividad_id)).ToList();
                    log.Add($"actividades={actividades.Count} archivos={archivos.Count}");
                    return Ok(null, new InfoActividades { actividades = actividades, archivos = archivos });
                },
                ["SetFechaSync"] = (body, log) =>
                {
                    var user = UserOf(body, log);
                    var information = Read<Cls_ServiceRequest.Information>(body, "information");
                    state.fechas_sync[$"{user.user.user_id}/{information}"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                    store.Save();
                    log.Add($"information={information}");
                    return Ok($"{information} sincronizado");
                }
            };
        }
    }
}
