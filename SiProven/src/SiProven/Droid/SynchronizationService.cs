/*
 * Synchronizes the device's local SQLite store with the server in one guarded run. Synchronize
 * first uploads any activities the server asks to have resent, checks whether the user is still
 * active, downloads catalogs, processes and activities, and then uploads answers, check-ins,
 * check-outs, process rows, monitor records and photos, setting sync flags as each succeeds.
 * Upload with a list of ids works in resend mode: it picks rows by id and leaves their sync flags
 * unchanged. Static state is shared across the run: IsSynchronizing blocks overlapping runs, and
 * every web request takes a CancellationTokenSource from NewTokenRequest, which Cancel fires when
 * the service is destroyed. Most steps catch their own exceptions and report a per-step
 * SyncResult, so one failing step does not stop the rest.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Application;
using SiProven.Droid.FrameWork.Helpers;
using SiProven.Droid.Helper;
using SiProven.Droid.PopUp;
using SiProVen.Shared;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Extensions;
using SiProVen.Shared.Queries;
using SiProVen.Shared.Requests;
using SiProVen.Shared.Status;
using SiProVen.Shared.WebServices;
using SQLite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Monitor = SiProVen.Shared.Entities.Monitor;
using SyncResult = SiProVen.Shared.Status.SyncResult;

namespace SiProven.Droid
{
	/// <summary>
	/// Android service whose start runs a manual sync; all the synchronization logic is static, so
	/// other code can call it without the service being started.
	/// </summary>
	[Service]
	public class SynchronizationService : Android.App.Service
    {
		/// <summary>
		/// Holds one source per web request of the current run; Synchronize replaces it at start
		/// and Cancel walks it.
		/// </summary>
		public static List<CancellationTokenSource> CancellationTokens { get; set; } = new List<CancellationTokenSource>();

		public const string ServiceTag = "SiProvenService";

        /// <summary>
        /// Static, so the guard applies to service starts and direct calls alike; Synchronize
        /// clears it only at the end of its last step.
        /// </summary>
        public static bool IsSynchronizing { get; set; }

        /// <summary>
        /// Synchronize is async void and is not awaited here, so the method returns at its first
        /// await; NotSticky keeps Android from recreating the service on its own after it is
        /// killed.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
			Synchronize(this, true);
			return StartCommandResult.NotSticky;
		}

        /// <summary>
        /// Returning null means clients cannot bind; the service is used only through start
        /// commands.
        /// </summary>
        public override IBinder OnBind(Intent intent) {
			return null;
		}

		/// <summary>
		/// Runs one full sync and reports the download, upload, forced-sync and user results
		/// through the optional handler; calls with isManual false return at once and do nothing.
		/// </summary>
		public static async void Synchronize(Context context, bool isManual, Action<SynchronizationStatus> synchronizeHandler = null)
		{
			if (isManual == false)//si la alarma actualiza
			{
				return;
			}
			// Guards against overlapping runs: the flag is set before the first await, so a call
			// arriving meanwhile returns here.
			if (IsSynchronizing)
			{
				return;
			}
			IsSynchronizing = true;
			// The token list is replaced only when a run starts, so Cancel reaches the requests
			// of the running sync.
			CancellationTokens = new List<CancellationTokenSource>();
			// Awaited before any request, so the monitor timer is checked even when the later
			// steps fail.
			await AlarmHelper.CheckMonitorTimer(false); //Check Timer primero
			var userStatus = SyncResult.Success();
			// Runs before Download and the regular Upload, so activities the server asked for are
			// resent before local data is replaced.
			var forceSyncStatus = await ForceSync(); //Forzar sincronización primero
			// With no logged-in user id the active check is skipped and userStatus stays Success.
			if (Cls_Login.UserId != 0)
			{
				var response = await Cls_ServiceRequest.Instance.GetUserActive(Cls_Login.UserId, SiProven.Droid.Helper.IMEIHelper.GetIMEI(), NewTokenRequest());
				// A null response or result leaves userStatus as Success; only an explicit false
				// status marks the user inactive.
				if (response != null && response.Result != null)
				{
					userStatus = response.Result.Estatus ? SyncResult.Success() : SyncResult.Error(context.GetString(Resource.String.inactiveuser));
					if (response.Result.Estatus == false)
					{
						// Inactivates the user in the app preferences, yet the download and upload
						// below still run in this pass.
						AppPreferences.Instance.InactivateUser();
					}
				}
			}
			// Download runs before Upload, so activities received here are already in the table
			// when Upload selects rows to send.
			var downloadStatus = await Download(); //Descargar mientras el usuario trabaja
			var uploadStatus  = await Upload();
			if (SiProVen.Current.IsDebug)
			{
				await CheckAndUploadPendingErrors();
			}
			// Sent whatever the step results, so listeners refresh after every completed run.
			SiProVen.Current.SendBroadcast(new Intent("SIPROVEN_TickSync"));
			synchronizeHandler?.Invoke(new SynchronizationStatus { Download = downloadStatus, Upload = uploadStatus, ForceSync = forceSyncStatus, User = userStatus});
			// Cleared after the handler returns, so a new sync started from inside the handler is
			// still blocked by the guard.
			IsSynchronizing = false;
		}

		/// <summary>
		/// Asks the server which activities must be resent and uploads them by id in resend mode; a
		/// null result or empty list gives an empty status, and any exception, a null response
		/// included, does the same.
		/// </summary>
		public static async Task<UploadStatus> ForceSync()
		{
			try
			{
				var response = await Cls_ServiceRequest.Instance.ForceSync(Cls_Login.UserId, NewTokenRequest());
				if (response.Result != null && response.Result.actividades.Count > 0)
				{
					return await Upload(response.Result.actividades.ToArray());
				}
				return new UploadStatus();
			}
			catch (System.Exception)
			{
				return new UploadStatus();
			}
		}

		//Recuperar actividades modificadas y no actualizadas (sin id, excepciones, fotos, etc...)
		public static async Task<DataUploadResult> GetDataToUpload(int[] ids = null)
		{
			var response = new DataUploadResult();
			response.UploadData = new List<InfoActividad>();
			int current_id = await ActividadActualHelper.GetCurrentActivityAsync();

			try
			{
				if (ids != null)
				{
					// In resend mode an activity matches when ids holds its server id, or its
					// local id if it has none; local 12 with server id 340 matches 340, not 12.
					response.Activities = (await Repository.Instance.Connection.Table<Actividad>().ToListAsync())
						.Where(a => ids.Contains(a.actividad_server_id != 0 ? a.actividad_server_id : a.actividad_id.Value)).ToList();
				}
				else
				{
					// Normal mode sends unsynced activities that are forced and completed, the
					// current one, local ones already given a server id, and started tasks.
					response.Activities = await Repository.Instance.Connection.Table<Actividad>().Where(a =>
						(a.autorizada == (int)Finalizada.FORZADA && a.completed == 1 && a.sync == 0)
						|| (a.actividad_id == current_id && a.sync == 0)
						|| (a.fecha_real_inicio != null && a.fecha_real_inicio != string.Empty && a.is_local == 1 && a.sync == 0 && a.actividad_server_id != 0) //Nuevas (el servidor regresó id)
						|| (a.fecha_real_inicio != null && a.fecha_real_inicio != string.Empty && a.is_tarea == 1 && a.sync == 0))
						.ToListAsync();
				}

				#region Cuadrilla
				// Only activities of the logged-in user's crew are kept, in both modes.
				response.Activities = response.Activities.Where(a => a.cuadrilla_id == Cls_Login.CuadrillaId).ToList();
				#endregion

				response.Activities = response.Activities.Distinct().ToList();

				// Iterates over a copy because tasks are added to response.Activities in the loop,
				// and changing a List during its own foreach throws.
				foreach (var actividad in response.Activities.ToList())
				{
					if (actividad.IsTarea) continue;
					// Adds not-yet-started, unsynced tasks of the same client and point of sale
					// that already have at least one completed process row, so answered tasks go
					// out with their parent activity.
					var current_tasks = await ActivityHelper.GetTasks(actividad.cliente_id, actividad.punto_venta_id, null);
					current_tasks = current_tasks.Where(a => string.IsNullOrEmpty(a.fecha_real_inicio) && a.is_tarea == 1 && a.sync == 0).ToList();
					if (!current_tasks.Any()) continue;
					foreach (var _task in current_tasks)
					{
						var procesos = await Repository.Instance.Connection.Table<ProcesoActividad>().Where(a => a.actividad_id == _task.actividad_id && a.is_complete == 1).ToListAsync();
						if (!procesos.Any()) continue;
						// Compared by local id, so a task already picked by the first query is not
						// added twice.
						if(response.Activities.Find(a => a.actividad_id == _task.actividad_id) == null)
							response.Activities.Add(_task);
					}
				}
			}
			catch (Exception)
			{
				// On a failure the list is emptied, so no answers are built and the check-in,
				// check-out and final flag steps of Upload see no activities.
				response.Activities = new List<Actividad>();
			}

			try
			{
				foreach (var actividad in response.Activities)
				{
					//Load from SQLite
					var procesos = new List<ProcesoPDV>();
					// Activities without a stored process list take their processes from the
					// client and chain found by ActivityInfo; when that query gives zero or
					// several rows, the activity contributes no processes.
					if (string.IsNullOrEmpty(actividad.procesos))
					{
						var infoActivity = await Repository.Instance.Connection.QueryAsync<ActivityProcessInfo>(QueryDispatcher.ActivityInfo(actividad.actividad_id.Value));
						if (infoActivity != null && infoActivity.Count == 1)
						{
							procesos = await Repository.Instance.Connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(infoActivity.First().cliente_id, infoActivity.First().cadena_id, actividad.IsTarea));
						}
					}
					else
					{
						procesos = await Repository.Instance.Connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(actividad.procesos));
					}

					// Template processes are dropped here and re-added below, one entry per saved
					// instance.
					procesos = procesos.Where(p => p.is_plantilla == 0).ToList();

					var templates = await ProcessTemplateDialog.TemplatesInActivity(actividad);
					var procesosConPlantillas = new List<ProcesoPDV>();
					procesosConPlantillas.AddRange(procesos);

					if (templates.Count > 0)
					{
						foreach (var _procesoTemplate in templates)
						{
							// Each template can have several saved instances for the activity;
							// each becomes its own entry carrying that instance's
							// proceso_actividad id and template name.
							var pActividades = await Repository.Instance.Connection.Table<ProcesoActividad>().Where(a => a.actividad_id == actividad.actividad_id && a.proceso_id == _procesoTemplate.proceso_id && a.is_plantilla == 1).ToListAsync();
							foreach (var pa in pActividades)
							{
								procesosConPlantillas.Add(new ProcesoPDV
								{
									actividad_id = _procesoTemplate.actividad_id,
									proceso_id = _procesoTemplate.proceso_id,
									nombre = _procesoTemplate.nombre,
									cadena_id = _procesoTemplate.cadena_id,
									cliente_id = _procesoTemplate.cliente_id,
									is_tarea = _procesoTemplate.is_tarea,
									is_obligatorio = _procesoTemplate.is_obligatorio,
									is_excepcion = _procesoTemplate.is_excepcion,
									status = _procesoTemplate.status,
									proceso_actividad = pa.proceso_actividad_id.Value,
									is_plantilla = pa.is_plantilla,
									nombre_plantilla = pa.nombre_plantila
								});
							}
						}
					}

					foreach (var proceso in procesosConPlantillas)
					{
						// Regular processes match by activity and process; template entries must
						// also match the instance id, otherwise every instance would resolve to
						// the same row.
						var procesoActividad = proceso.is_plantilla != 1 ? await Repository.Instance.Connection.FindAsync<ProcesoActividad>(a => a.actividad_id == actividad.actividad_id && a.proceso_id == proceso.proceso_id) :
							await Repository.Instance.Connection.FindAsync<ProcesoActividad>(a => a.actividad_id == actividad.actividad_id && a.proceso_id == proceso.proceso_id && a.proceso_actividad_id == proceso.proceso_actividad);
						// Incomplete, missing or already-synced process rows are skipped in normal
						// mode. With ids, incomplete or synced rows are still sent if the activity
						// id is requested; a missing row has nothing to send.
						if (procesoActividad == null || !procesoActividad.IsComplete || procesoActividad.sync != 0)
						{
							if (ids == null || procesoActividad == null) continue;
							// The requested id is compared like in the first query: server id when
							// present, else local id.
							var actividadId = actividad.actividad_server_id == 0 ? actividad.actividad_id.Value : actividad.actividad_server_id;
							if (!ids.Contains(actividadId))
								continue;
						}
						var activityToSend = new InfoActividad
						{
							actividad_id = (actividad.IsLocal && actividad.HasServerId) ? actividad.actividad_server_id : actividad.actividad_id.Value,
							proceso_id = proceso.proceso_id.Value,
							proceso_actividad = procesoActividad.proceso_actividad_id.Value,
							proceso_actividad_nombre = procesoActividad.is_plantilla == 1 ? (string.IsNullOrEmpty(procesoActividad.nombre_plantila) ? proceso.nombre : procesoActividad.nombre_plantila) : null
						};
						//Archivos descargables
						var archivos = await Repository.Instance.Connection.Table<Archivo>().Where(a=> a.actividad_id == actividad.actividad_id && a.status == Archivo.ACTIVE).ToListAsync();
						// Every active file of the activity is attached to every process entry of
						// that activity, with its opened status and date.
						if (archivos.Count > 0)
						{
							foreach (var archivo in archivos)
							{
								activityToSend.archivos.Add(new {archivo_id = archivo.archivo_id, opened_status = archivo.opened_status, opened_date = archivo.opened_date});
							}
						}

						var questions = await EncuestaTareaActivity.InitEncuesta(actividad.actividad_id.Value, proceso.proceso_id.Value, proceso.proceso_actividad, proceso.is_plantilla == 1, false, true, false);
						questions = questions.Where(p => p.Enabled).ToList();
						foreach (var pregunta in questions)
						{
							try
							{
								// Questions without an answer string are left out; an exception in
								// building one question also drops only that question.
								if (pregunta.Sender == null || string.IsNullOrEmpty(pregunta.Sender.resp_str)) continue;

								var infoPregunta = new InfoPregunta();
								infoPregunta.pregunta_id = pregunta.pregunta_id.Value;
								infoPregunta.valor = pregunta.GetAnswer();
								infoPregunta.respuesta_id = pregunta.Sender.respuesta_id;
								infoPregunta.proceso_actividad = pregunta.Sender.proceso_actividad;

								// For list and catalog answers, resp_str holds option ids; valor
								// is turned into an option name where a single option resolves.
								if (pregunta.TipoRespuesta == Pregunta.Type.ListaDesplegable || pregunta.TipoRespuesta == Pregunta.Type.ListaDesplegablePredictiva || pregunta.TipoRespuesta == Pregunta.Type.Catalogo)
								{
									if (pregunta.IsMultiple)
									{
										var opciones = GetOpciones(pregunta);
										if (opciones.Any())
										{
											infoPregunta.opciones.AddRange(opciones);
											// With a single selected option the value becomes the
											// option name. GetOpcion parses the whole resp_str, so
											// for "5," or an unknown id the value stays resp_str.
											if (opciones.Count == 1)
											{
												var opcion = GetOpcion(pregunta);
												infoPregunta.valor = opcion?.opcion?.nombre ?? pregunta.Sender.resp_str;
											}
											else
											{
												// Several selected options keep the raw
												// comma-separated id string as the value.
												infoPregunta.valor = pregunta.Sender != null ? pregunta.Sender.resp_str : string.Empty;
											}
										}
									}
									else
									{
										// Single choice: an unparsable answer gives null and the
										// value stays as computed by GetAnswer.
										var opcion = GetOpcion(pregunta);
										if (opcion != null)
										{
											infoPregunta.opciones.AddRange(opcion.info);
											infoPregunta.valor = opcion.opcion?.nombre ?? pregunta.Sender.resp_str;
										}
									}
								}
								else if (pregunta.TipoRespuesta == Pregunta.Type.Numerico)
								{
									if (pregunta.IsException)
									{
										// An exception question answered from a list is treated
										// like a single choice; typed-in values use GetAnswer.
										if (pregunta.Sender.IsFromList)
										{
											var opcion = GetOpcion(pregunta);
											if (opcion != null)
											{
												infoPregunta.opciones.AddRange(opcion.info);
												infoPregunta.valor = opcion.opcion?.nombre ?? pregunta.Sender.resp_str;
											}
										}
										else
										{
											infoPregunta.valor = pregunta.GetAnswer();
										}
									}
									else
									{
										infoPregunta.valor = pregunta.GetAnswer();
									}
								}
								else if (pregunta.TipoRespuesta == Pregunta.Type.ArchivoDescargable)
								{
									// Downloadable-file questions send the numeric opened status
									// as text, not an answer.
									infoPregunta.valor = ((int)pregunta.opened_status).ToString();
								}
								else if (pregunta.IsMedia)
								{
									// The answer is a file path; HandlePhoto records it as an
									// Imagen row for the photo step of Upload.
									await HandlePhoto(procesoActividad, pregunta, actividad.actividad_id.Value, proceso.proceso_id.Value, ids);
								}
								else if (pregunta.TipoRespuesta == Pregunta.Type.Galeria)
								{
									// Gallery images whose file exists get their size and user
									// filled when missing and are marked complete; in resend mode
									// their sync is reset to 0 so the photo step sends them again.
									foreach (var add in pregunta.Imagenes)
									{
										if (File.Exists(add.imagen_ruta))
										{
											if (add.imagen_tamano == 0)
											{
												var info = new FileInfo(add.imagen_ruta);
												add.imagen_tamano = info.Length;
											}
											if (add.user_id == 0)
											{
												add.user_id = Cls_Login.UserId;
											}
											if (ids != null)
											{
												add.sync = 0;
											}
											add.is_completa = 1;
											await Repository.Instance.Connection.UpdateAsync(add);
										}
									}
								}
								// Photo, signature, file-upload and camera-roll answers travel as
								// images, not as question entries.
								if (pregunta.TipoRespuesta != Pregunta.Type.Foto && pregunta.TipoRespuesta != Pregunta.Type.Firma && pregunta.TipoRespuesta != Pregunta.Type.SubirArchivo && pregunta.TipoRespuesta != Pregunta.Type.SubirFotoCarrete)
								{
									activityToSend.preguntas.Add(infoPregunta);
								}
							}
							catch (Exception)
							{
							}
						}

						// In resend mode a process entry is sent only if it has at least one
						// question; normal mode sends it even with none.
						if ((ids != null && activityToSend.preguntas.Count > 0) || ids == null)
						{
							response.UploadData.Add(activityToSend);
						}
					}

					//Check-in photo evidence
					if (!string.IsNullOrEmpty(actividad.check_in_photo_evidence))
					{//CheckIn
						// The check-in photo path is recorded once as an activity-evidence Imagen
						// with -1 question, process and process-activity ids, so the photo step
						// uploads it.
						var filename = actividad.check_in_photo_evidence;
						if (File.Exists(filename))
						{
							var info = new FileInfo(filename);
							var activityPhoto = await Repository.Instance.Connection
								.FindAsync<Imagen>(p => p.is_actividad_evidencia == 1 && p.actividad_id == actividad.actividad_id);
							// An existing evidence row is left as it is in normal mode, so it is
							// not queued twice.
							if (activityPhoto == null)
							{
								await Repository.Instance.Connection.InsertAsync(new Imagen
								{
									actividad_id = actividad.actividad_id.Value,
									pregunta_id = -1,
									proceso_id = -1,
									imagen_ruta = filename,
									is_actividad_evidencia = 1,
									imagen_tamano = info.Length, 
									user_id = Cls_Login.UserId, 
									sync = 0, 
									fecha = actividad.check_in_photo_fecha, 
									latitude = actividad.check_in_photo_latitude, 
									longitude = actividad.check_in_photo_longitude,
									proceso_actividad = -1,
									is_completa = 1
								});
							}
							else
							{
								// Resend mode re-queues the existing evidence photo by setting
								// sync back to 0.
								if (ids != null)
								{
									activityPhoto.sync = 0;
									await Repository.Instance.Connection.UpdateAsync(activityPhoto);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure here is logged, and the entries built so far are still returned.
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.InfoActividad);
			}
			return response;
		}

		/// <summary>
		/// Makes sure a photo answer has an Imagen row with sync 0; nothing happens when the file
		/// at resp_str does not exist.
		/// </summary>
		public static async Task HandlePhoto(ProcesoActividad procesoActividad, Pregunta pregunta, int actividad_id, int proceso_id, int[] ids)
		{
			var filename = pregunta.Sender.resp_str;
			if (File.Exists(filename))
			{
				// One row per activity, question, process and process-activity row, so a second
				// pass does not duplicate it.
				var file = await Repository.Instance.Connection.FindAsync<Imagen>(v => v.actividad_id == actividad_id && v.pregunta_id == pregunta.pregunta_id
																		&& v.proceso_id == proceso_id && v.proceso_actividad == procesoActividad.proceso_actividad_id);
				if (file == null)
				{
					var info = new FileInfo(filename);
					var photo = new Imagen
					{
						actividad_id = actividad_id,
						pregunta_id = pregunta.pregunta_id.Value,
						proceso_id = proceso_id,
						imagen_ruta = filename,
						is_actividad_evidencia = 0,
						imagen_tamano = info.Length,
						user_id = Cls_Login.UserId,

						fecha = pregunta.Sender.fecha,
						latitude = pregunta.Sender.latitude,
						longitude = pregunta.Sender.longitude,

						proceso_actividad = procesoActividad.proceso_actividad_id.Value,
						proceso_actividad_nombre = procesoActividad.nombre_plantila,
						sync = 0,
						is_completa = 1
					};
					await Repository.Instance.Connection.InsertAsync(photo);
				}
				else
				{
					// An existing row is queued again only in resend mode; in normal mode its sync
					// state is left unchanged.
					if (ids != null)
					{
						file.sync = 0;
						await Repository.Instance.Connection.UpdateAsync(file);
					}
				}
			}
		}

		//Actividades creadas en el dispositivo sin id de servidor
		public static async Task ProcessLocalActivities()
		{
			// Sends stored creation requests for activities made on the device and saves the
			// server id each one gets back.
			var requests = await Repository.Instance.Connection.Table<SetActivityRequest>().Where(s => s.sync == 0).ToListAsync();
			foreach (var request in requests)
			{
				try
				{
					var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.is_local == 1 && a.actividad_id == request.actividad_id);
					// Requests whose activity is gone or already has a server id are skipped but
					// stay in the table.
					if (actividad == null || actividad.actividad_server_id != 0) continue;

					var response = await Cls_ServiceRequest.Instance.SetActividad(request, NewTokenRequest());
					if (response.Result != null && response.Status.Code == ResultStatus.ResultCode.Ok)
					{
						var serverId = response.Result.actividad_id;
						actividad.actividad_server_id = serverId;
						// Only the server id column is written, leaving the rest of the local row
						// untouched.
						await Repository.Instance.Connection.ExecuteAsync("UPDATE actividad SET actividad_server_id = ? WHERE actividad_id = ?", serverId, actividad.actividad_id);
						// The request is deleted only after the id is stored, so a failure in
						// between leaves it to be sent again.
						await Repository.Instance.Connection.DeleteAsync(request);
					}
				}
				catch (Exception ex)
				{
					// Each request has its own try, so one failure does not stop the others.
					await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.InfoActividad);
				}
			}
		}

		//Subida a Servidor
		public static async Task<UploadStatus> Upload(int[] ids = null)
		{
			// Each section below fills its own status field and catches its own errors, so later
			// sections run after a failed one.
			var status = new UploadStatus();
			if (Cls_Login.IsLogged == false)
			{
				// Only the General field is set; the sections below still run.
				status.General = SyncResult.Error(@"Debe estar logueado");
			}
			var user_id = Cls_Login.UserId;

			// Runs before GetDataToUpload so activities created here already carry their new
			// server ids in the payload.
			await ProcessLocalActivities();

			var data = await GetDataToUpload(ids);

			//Actividades
			try
			{
				// With nothing to send the step counts as a success without a request.
				if (data.UploadData.Count > 0)
				{
					var internalResponse = await Cls_ServiceRequest.Instance.SetInfoActividad(data.UploadData, user_id, NewTokenRequest());
					if (internalResponse != null && internalResponse.Status.Code == ResultStatus.ResultCode.Ok)
					{
						status.Items = SyncResult.Success();
					}
					else
					{
						status.Items = SyncResult.Error(GetErrorMessage("SetInfoActividad", internalResponse));
					}
				}
				else
				{
					status.Items = SyncResult.Success();
				}
			}
			catch (Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.InfoActividad);
				status.Items = SyncResult.Error(GetFatalMessage("SetInfoActividad"));
			}

			//Check-ins
			try
			{
				// Normal mode checks in every unsynced activity not yet checked in, whatever
				// first_time is; resend mode takes requested activities that have a check-in
				// latitude.
				var _activities = data.Activities.Where(d => (d.first_time == false && d.sync == 0 && !d.sync_check_in && ids == null)
					|| (d.first_time && d.sync == 0 && !d.sync_check_in && ids == null)
					|| (ids != null && d.latitude_check_in != null && ids.Contains(d.actividad_server_id != 0 ? d.actividad_server_id : d.actividad_id.Value))).ToList();
				var checkIns = GetActivitiesCheck(_activities, true);
				if (checkIns.Count > 0)
				{
					var internalResponse = await Cls_ServiceRequest.Instance.SetCheck(Cls_ServiceRequest.Check.CheckIn, checkIns, user_id, NewTokenRequest());
					if (internalResponse != null && internalResponse.Status.Code == ResultStatus.ResultCode.Ok)
					{
						// Flags are stored only in normal mode; a resend leaves them untouched.
						if (ids == null)
						{
							foreach (var d in _activities)
							{
								d.sync_check_in = true;
								d.first_time = true;
								var query = "UPDATE actividad SET sync_check_in = 1, first_time = 1 WHERE actividad_id = ?";
								await Repository.Instance.Connection.ExecuteAsync(query, d.actividad_id);
							}
						}
						status.CheckIns = SyncResult.Success();
					}
					else
					{
						status.CheckIns = SyncResult.Error(GetErrorMessage("SetCheckIns", internalResponse));
					}
				}
				else
				{
					status.CheckIns = SyncResult.Success();
				}
			}
			catch (Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.CheckIns);
				status.CheckIns = SyncResult.Error(GetFatalMessage("SetCheckIns"));
			}
			//Check-outs
			try
			{
				// Forced, completed activities not yet checked out are always included; resend
				// mode adds requested activities that have a check-out latitude.
				var _finishedActivities = data.Activities.Where(v => (v.autorizada == (int)Finalizada.FORZADA && v.completed == 1 && v.sync == 0 && !v.sync_check_out)
					|| (ids != null && v.latitude_check_out != null && ids.Contains(v.actividad_server_id == 0 ? v.actividad_id.Value : v.actividad_server_id))).ToList();

				var checkOuts = GetActivitiesCheck(_finishedActivities, false);
				if (checkOuts.Count > 0)
				{
					var internalResponse = await Cls_ServiceRequest.Instance.SetCheck(Cls_ServiceRequest.Check.CheckOut, checkOuts, user_id, NewTokenRequest());
					if (internalResponse != null && internalResponse.Status.Code == ResultStatus.ResultCode.Ok)
					{
						if (ids == null)
						{
							foreach (var d in _finishedActivities)
							{
								d.sync_check_out = true;
								var query = "UPDATE actividad SET sync_check_out = 1 WHERE actividad_id = ?";
								await Repository.Instance.Connection.ExecuteAsync(query, d.actividad_id);
							}
						}
						status.CheckOut = SyncResult.Success();
					}
					else
					{
						status.CheckOut = SyncResult.Error(GetErrorMessage("SetCheckOuts", internalResponse));
					}
				}
				else
				{
					status.CheckOut = SyncResult.Success();
				}
			}
			catch (Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.CheckOuts);
				status.CheckOut = SyncResult.Error(GetFatalMessage("SetCheckOuts"));
			}

			//Actividades: Procesos de actividad Enviando
			var paToSend = new List<ProcesoActividad>();
			try
			{
				// Reads every process row, then narrows it: complete and unsynced in normal mode,
				// or complete rows of the requested activities whatever their sync flag.
				var procesosActividad = await Repository.Instance.Connection.Table<ProcesoActividad>().ToListAsync();

				if (ids != null)
				{
					var todosProcesos = procesosActividad;
					procesosActividad = new List<ProcesoActividad>();
					foreach (var id in ids)
					{
						int? actividad_id = null;
						// Each requested id is tried first as a server id, then as a local id; ids
						// matching neither add nothing.
						var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_server_id == id);
						if (actividad != null)
						{
							actividad_id = actividad.actividad_id;
						}
						else
						{
							actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == id);
							if (actividad != null)
							{
								actividad_id = actividad.actividad_id;
							}
						}

						if (actividad_id != null)
						{
							procesosActividad.AddRange(todosProcesos.Where(p => p.is_complete == 1 && p.actividad_id == actividad_id));
						}
					}
				}
				else
				{
					procesosActividad = procesosActividad.Where(p => p.is_complete == 1 && p.sync == 0).ToList();
				}

				foreach (var pa in procesosActividad)
				{
					pa.usuario_id = user_id;
					// Copies the row id and template name into the fields sent to the server.
					pa.proceso_actividad = pa.proceso_actividad_id.Value;
					pa.proceso_actividad_nombre = pa.nombre_plantila;

					var internalActividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == pa.actividad_id);
					// Rows whose activity no longer exists locally are not sent.
					if (internalActividad == null) continue;

					if (internalActividad.IsLocal && internalActividad.HasServerId)
					{
						// Only the in-memory copy gets the server id; rows are later marked sent
						// by proceso_actividad_id, so the stored activity id stays local.
						pa.actividad_id = internalActividad.actividad_server_id;
					}

					paToSend.Add(pa);
				}
				if (paToSend.Count > 0)
				{
					var internalResponse = await Cls_ServiceRequest.Instance.SetProcesosActividad(paToSend, NewTokenRequest());
					status.ProcesosActividad = internalResponse != null && internalResponse.Status.Code == ResultStatus.ResultCode.Ok ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("SetProcesosActividad", internalResponse));
				}
				else
				{
					status.ProcesosActividad = SyncResult.Success();
				}
			}
			catch (Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.ProcesosActividad);
				status.ProcesosActividad = SyncResult.Error(GetFatalMessage("SetProcesosActividad"));
			}

			//Actividades enviadas
			try
			{
				// Sync flags are set only when all four previous sections succeeded; otherwise
				// everything is retried on the next run.
				if (status.Items.IsSuccess && status.CheckIns.IsSuccess && status.CheckOut.IsSuccess && status.ProcesosActividad.IsSuccess)
				{
					if (data.Activities.Count > 0)
					{
						foreach (var a in data.Activities)
						{
							// Only forced, completed activities are marked synced, and never in
							// resend mode.
							if (a.autorizada != (int)Finalizada.FORZADA || a.completed != 1 || ids != null) continue;
							a.sync = 1;
							var query = "UPDATE actividad SET sync = 1 WHERE actividad_id = ?";
							await Repository.Instance.Connection.ExecuteAsync(query, a.actividad_id);
						}
					}

					if (paToSend.Count > 0 && ids == null)
					{
						foreach (var pa in paToSend)
						{
							await Repository.Instance.Connection.ExecuteAsync("UPDATE proceso_actividad SET sync = 1 WHERE proceso_actividad_id = ?", pa.proceso_actividad_id);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.FinSync);
			}

			//Monitor
			try
			{
				// Any monitor row whose sync is not 1 is sent; all are marked 1 together only when
				// the request succeeds.
				var monitors = await Repository.Instance.Connection.Table<Monitor>().Where(v => v.sync != 1).ToListAsync(); //Downloaded pending
				if (monitors.Count > 0)
				{
					var internalResponse = await Cls_ServiceRequest.Instance.SetMonitor(monitors, user_id, NewTokenRequest());
					status.Monitor = internalResponse != null && internalResponse.Status.Code == ResultStatus.ResultCode.Ok ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("SetMonitor", internalResponse));

					if (status.Monitor.IsSuccess)
					{
						foreach (var monitor in monitors)
						{
							monitor.sync = 1;
						}
						await Repository.Instance.Connection.UpdateAllAsync(monitors);
					}
				}
				else
				{
					status.Monitor = SyncResult.Success();
				}
			}
			catch (Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.Monitor);
				status.Monitor = SyncResult.Error(GetFatalMessage("SetMonitor"));
			}

			//Fotos
			try
			{
                // Picks complete images still waiting to upload; rows marked 1 or 2 are not picked
                // again.
                var imagenes = await Repository.Instance.Connection.Table<Imagen>().Where(i => i.sync == 0 && i.is_completa == 1).ToListAsync();
				int correctPhotos = 0, fails = 0;
				bool photosSucceded = true;
				foreach (var _imagen in imagenes)
				{
					try
					{
						// Activities with a server id send their photos under it; the later UPDATE
						// only writes sync, so the stored row keeps the local id.
						var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == _imagen.actividad_id);
						if (actividad != null && actividad.HasServerId)
						{
							_imagen.actividad_id = actividad.actividad_server_id;
						}
						if (!File.Exists(_imagen.imagen_ruta))
						{
							// A missing file is flagged sync 2 so it is no longer picked up.
							await Repository.Instance.Execute("UPDATE imagenes SET sync = 2 WHERE imagen_id = ?", _imagen.imagen_id);
							_imagen.sync = 2;
							continue;
						}
						var response = await Cls_ServiceRequest.Instance.UploadPhoto(_imagen, NewTokenRequest());
						// Overwritten for each photo and replaced by the summary after the loop.
						status.Photos = response != null && response.Status.Code == ResultStatus.ResultCode.Ok ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("UploadPhoto", response));

						if (response != null && response.Status.Code == ResultStatus.ResultCode.Ok)
						{
							correctPhotos++;
							await Repository.Instance.Execute("UPDATE imagenes SET sync = 1 WHERE imagen_id = ?", _imagen.imagen_id);
							_imagen.sync = 1;
						}
						else
						{
							photosSucceded = false;
							fails++;
						}
					}
					catch (Exception ex)
					{
                        await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.SubirArchivo);
                        photosSucceded = false;
                        fails++;
                    }
				}
                // The result is a success only when no photo failed (none to send included).
                if (photosSucceded)
                {
                    status.Photos = SyncResult.Success(correctPhotos > 0 ? $"OK: {correctPhotos} fotos subidas correctamente" : string.Empty);
                }
                else
                {
                    // For example 3 photos with 2 uploaded and 1 failing give "2 correctas, 1 con
                    // error".
                    status.Photos = SyncResult.Error($"{correctPhotos} correctas, {fails} con error");
                }
            }
			catch (System.Exception ex)
			{
				await ErrorHelper.AddToPendingErrors(ex, ErrorRequest.Code.SubirArchivo);
			}
			return status;
		}

		/// <summary>
		/// Enviar errores pendientes registrados en el dispositivo
		/// </summary>
		/// <returns></returns>
		private async static Task CheckAndUploadPendingErrors()
		{
			var errors = await Repository.Instance.Connection.Table<ErrorRequest>().Where(v => v.sync == 0).ToListAsync(); //Errores en dispositivo
			foreach (var _error in errors)
			{
				try
				{
					var response = await Cls_ServiceRequest.Instance.SetError(_error, NewTokenRequest());
					if (response != null && response.Status.Code == ResultStatus.ResultCode.Ok)
					{
						_error.sync = 1;
						await Repository.Instance.Connection.UpdateAsync(_error);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Builds the text for a step's status: "SetMonitor : No se pudo conectar con el servidor"
		/// for a null response, otherwise the prefix with OK or the result code.
		/// </summary>
		public static string GetErrorMessage<T>(string servicePrefix, Cls_ServiceResponse<T> response)
		{
			var sb = new StringBuilder();

			if (response == null)
			{
				sb.AppendFormat("{0} : No se pudo conectar con el servidor", servicePrefix);
			}
			else if (response.Status.Code == ResultStatus.ResultCode.Ok)
			{
				sb.AppendFormat("{0} : OK", servicePrefix);
			}
			else if (response.Status.Code == ResultStatus.ResultCode.NoData)
			{
				sb.AppendFormat(string.Format("{0} : Respuesta vacía, código {1}", servicePrefix, response.Status.Code));
			}
			else
			{
				sb.AppendFormat(string.Format("{0} : código {1}", servicePrefix, response.Status.Code));
			}

			return sb.ToString();
		}

		/// <summary>
		/// For "SetMonitor" this gives "Ocurrió un error en SetMonitor".
		/// </summary>
		public static string GetFatalMessage(string sufix)
		{
			return string.Format("Ocurrió un error en {0}", sufix);
		}

        /// <summary>
        /// Writes a debug log line under ServiceTag after formatting args into format.
        /// </summary>
        public void Log(string format, params object [] args)
        {
			Android.Util.Log.Debug(ServiceTag, string.Format(format, args));
        }

        //Bajar información al dispositivo
        public static async Task<DownloadGeneralStatus> Download()
		{
			// Each of the three downloads has its own try, so a failed catalog step does not stop
			// processes or activities.
			var status = new DownloadGeneralStatus();
			var user_id = Cls_Login.UserId;
            //InfoCatalogos

            try
            {
                var infoCatalogos = await Cls_ServiceRequest.Instance.Get<InfoCatalogos>(Cls_ServiceRequest.Information.Catalogos, user_id, NewTokenRequest());

                // Catalog rows are replaced inside one transaction. The server sync date is
                // reported from a fire-and-forget continuation once the transaction committed; a
                // failed one cancels it and the step reports the error.
                await Repository.Instance.Connection.RunInTransactionAsync((connection) => {
                    // With a null response or result the transaction writes nothing but still
                    // completes, so the continuation also runs.
                    if (infoCatalogos != null && infoCatalogos.Result != null)
                    {
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.clientes);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.pdv);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.estados);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.municipios);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.cuadrillas);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.servicios);
                        Repository.InsertOrReplaceAll(connection, infoCatalogos.Result.cadenas);
                    }
                }).ContinueWith(async continuation => {
                    await Cls_ServiceRequest.Instance.SetFechaSync(user_id, Cls_ServiceRequest.Information.Catalogos, NewTokenRequest());
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                // The step status comes from the response code, not from the transaction.
                status.InfoCatalogos = (infoCatalogos != null && infoCatalogos.Status.Code == ResultStatus.ResultCode.Ok) ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("infoCatalogos", infoCatalogos));
            }
            catch
            {
                status.InfoCatalogos = SyncResult.Error(GetFatalMessage("infoCatalogos"));
            } 

            //InfoProcesos
            try
			{
				var infoProcesos = await Cls_ServiceRequest.Instance.Get<InfoProcesos>(Cls_ServiceRequest.Information.Procesos, user_id, NewTokenRequest());
                var _downloadables = new List<Pregunta>();
                await Repository.Instance.Connection.RunInTransactionAsync((connection) =>
                {
                    if (infoProcesos != null && infoProcesos.Result != null)
                    {
                        Repository.InsertOrReplaceAll(connection, infoProcesos.Result.procesos);
						var internalList = infoProcesos.Result.preguntas;
						foreach (var pregunta in internalList)
						{
							// Stored questions are enabled before insertion.
							pregunta.Enabled = true;
							// Downloadable-file questions are collected once per question id for
							// the file queue below.
							if (pregunta.TipoRespuesta == Pregunta.Type.ArchivoDescargable && _downloadables.Find(p => p.pregunta_id == pregunta.pregunta_id) == null)
							{
								_downloadables.Add(pregunta);
							}
						}
                        Repository.InsertOrReplaceAll(connection, internalList);
                        Repository.InsertOrReplaceAll(connection, infoProcesos.Result.opciones);
                        Repository.InsertOrReplaceAll(connection, infoProcesos.Result.catalogos);
                    }
                }).ContinueWith(async continuation =>
                {
                    await Cls_ServiceRequest.Instance.SetFechaSync(user_id, Cls_ServiceRequest.Information.Procesos, NewTokenRequest());
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
                // Runs after the transaction, so files are queued only once the question rows were
                // written; files already on the device are not queued again.
                foreach (var pregunta in _downloadables)
                {
                    if(!DownloadHelper.Exists(pregunta.filename))
                    {
                        await DownloadHelper.Instance.Queue(pregunta);
                    }
                }
                status.InfoProcesos = (infoProcesos != null && infoProcesos.Status.Code == ResultStatus.ResultCode.Ok) ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("infoProcesos", infoProcesos));
			}
			catch
			{
				status.InfoProcesos = SyncResult.Error( GetFatalMessage("infoProcesos"));
			}

			//InfoActividades
			try
			{
				var infoActividades = await Cls_ServiceRequest.Instance.Get<InfoActividades>(Cls_ServiceRequest.Information.Actividades, user_id, NewTokenRequest());
				// Every read and write goes through the transaction's connection, so they all
				// commit together and a failure reaches this try.
				await Repository.Instance.Connection.RunInTransactionAsync((connection) =>
				{
					if (infoActividades != null && infoActividades.Result != null)
					{
						foreach (var actividad in infoActividades.Result.actividades)
						{
							// An activity the server already knows as the server id of a local one
							// is skipped, so the local copy is not overwritten.
							var serverActividad = connection.Find<Actividad>(a => a.actividad_server_id == actividad.actividad_id);
							if (serverActividad != null) continue;

							// An existing row with the same id gets only its planned date, task
							// name, notes, process list and status refreshed, keeping the local
							// progress fields.
							var internalActividad = connection.Find<Actividad>(a => a.actividad_id == actividad.actividad_id);
							if (internalActividad != null)
							{
								internalActividad.fecha_planeada = actividad.fecha_planeada;
								internalActividad.nombre_tarea = actividad.nombre_tarea;
								internalActividad.observaciones = actividad.observaciones;
								internalActividad.procesos = actividad.procesos;
								internalActividad.status = actividad.status;
								var query = "UPDATE actividad SET fecha_planeada = ?, nombre_tarea = ?, observaciones = ?, procesos = ?, status = ? WHERE actividad_id = ?";
								connection.Execute(query, actividad.fecha_planeada, actividad.nombre_tarea, actividad.observaciones, actividad.procesos,
									actividad.status, actividad.actividad_id);
							}
							else
							{
								// New forced activities are stored as synced with first_time true,
								// so they are not uploaded or checked in again; others start with
								// first_time false.
								if (actividad.autorizada == (int)Finalizada.FORZADA)
								{
									actividad.sync = 1;
									actividad.first_time = true;
								}
								else
								{
									actividad.first_time = false;
								}
								connection.Insert(actividad);
							}
						}
						// Activity files are replaced by id after the activities.
						Repository.InsertOrReplaceAll(connection, infoActividades.Result.archivos);
					}
				}).ContinueWith(async continuation => {
					await Cls_ServiceRequest.Instance.SetFechaSync(user_id, Cls_ServiceRequest.Information.Actividades, NewTokenRequest());
				}, TaskContinuationOptions.OnlyOnRanToCompletion);
				status.InfoActividades = (infoActividades != null && infoActividades.Status.Code == ResultStatus.ResultCode.Ok) ? SyncResult.Success() : SyncResult.Error(GetErrorMessage("infoActividades", infoActividades));
			}
			catch (Exception ex)
			{
				status.InfoActividades = SyncResult.Error(GetFatalMessage("infoActividades {0}"), ex.Message);
			}
			return status;
		}

		/// <summary>
		/// Turns activities into check-in or check-out records; activities that throw while
		/// building, such as one with no local id, are left out.
		/// </summary>
		public static List<CheckInActividad> GetActivitiesCheck(List<Actividad> actividades, bool isCheckIn)
		{
			var response = new List<CheckInActividad>();

			foreach (var actividad in actividades)
			{
				try
				{
					// Missing check-in coordinates become 0.0 on the activity object itself, and
					// the check-out record still reads the check-out fields.
					if (actividad.latitude_check_in == null)
					{
						actividad.latitude_check_in = 0.0;
					}
					if (actividad.longitude_check_in == null)
					{
						actividad.longitude_check_in = 0.0;
					}

					// Accuracy is always sent as 30, and the reason only with check-outs.
					var checkInActividad = new CheckInActividad
					{
						actividad_id = actividad.IsLocal && actividad.HasServerId ? actividad.actividad_server_id : actividad.actividad_id.Value,
								latitude = isCheckIn ? actividad.latitude_check_in.Value : actividad.latitude_check_out,
								longitude = isCheckIn ? actividad.longitude_check_in.Value : actividad.longitude_check_out,
								accuracy = 30,
								is_rechazo_cuadrilla = actividad.is_rechazo_cuadrilla,
								motivo = isCheckIn ? null : actividad.motivo,
								out_of_store = actividad.out_of_store
					};
					try
					{
						// The start or end date is parsed with the current culture and
						// reformatted; when parsing fails, null included, the raw stored string is
						// sent.
						checkInActividad.fecha = isCheckIn ? DateTime.Parse(actividad.fecha_real_inicio, CultureInfo.CurrentCulture, 
							DateTimeStyles.RoundtripKind).ToStandardFormat() : DateTime.Parse(actividad.fecha_real_final, CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind).ToStandardFormat();
					}
					catch (Exception)
					{
						checkInActividad.fecha = isCheckIn ? actividad.fecha_real_inicio : actividad.fecha_real_final;
					}

					response.Add(checkInActividad);
				}
				catch (Exception)
				{
				}
			}
			return response;
		}

		/// <summary>
		/// Reads resp_str as one option id; for "7" with option 7 listed, opcion is that option,
		/// and for an unknown 9 opcion stays null while info still carries 9.
		/// </summary>
		public static InfoOpcionGeneral GetOpcion(Pregunta pregunta)
		{
			try
			{
				var infoOpcionGeneral = new InfoOpcionGeneral();
				var opId = int.Parse(pregunta.Sender.resp_str);
				foreach (var opcion in pregunta.Opciones)
				{
					if (opcion.opcion_id == opId)
					{
						infoOpcionGeneral.opcion = opcion;
						break;
					}
				}
				infoOpcionGeneral.info = new List<InfoOpcion> { new InfoOpcion { opcion_id = opId } };
				return infoOpcionGeneral;
			}
			catch
			{
				// Any parse failure, such as "5," or "abc", returns null, and callers keep their
				// current value.
				return null;
			}
		}

		/// <summary>
		/// Turns a comma-separated resp_str into option ids, skipping parts that are not numbers:
		/// "3,5,x" gives 3 and 5, and "5," gives only 5.
		/// </summary>
		public static List<InfoOpcion> GetOpciones(Pregunta pregunta)
		{
            var response = new List<InfoOpcion>();
            List<string> idOpciones = null;
            try
			{
				idOpciones = pregunta.Sender.resp_str.Split(',').ToList();
                // Splitting an empty string yields one empty part, which would otherwise fail to
                // parse; it becomes an empty list.
                if (idOpciones.Count() == 1 && string.IsNullOrEmpty(idOpciones.First())) //Si no hay id´s, enviar una lista vacía
                {
                    idOpciones = new List<string>();
                }
            }
			catch
			{
			}
			if (idOpciones != null && idOpciones.Count > 0)
			{
				response = new List<InfoOpcion>();
				foreach (var id in idOpciones)
				{
					try
					{
						response.Add(new InfoOpcion
						{
							opcion_id = int.Parse(id)
						});
					}
					catch
					{
					}
				}
			}
			return response;
		}

		/// <summary>
		/// Every request of a run registers its own source, so Cancel can stop all of them at once.
		/// </summary>
		public static CancellationTokenSource NewTokenRequest()
		{
			var cts = new CancellationTokenSource();
			CancellationTokens.Add(cts);
			return cts;
		}

		/// <summary>
		/// Cancels every source of the current run; sources are not removed, so cancelled ones stay
		/// in the list until the next run replaces it.
		/// </summary>
		public void Cancel()
		{
			if(CancellationTokens != null)
			{
				foreach (var cts in CancellationTokens)
				{
					cts.Cancel();
				}
			}
		}

		public override void OnDestroy()
		{
			// Pending requests are cancelled before the base class tears the service down.
			Cancel();
			base.OnDestroy();
		}

		/// <summary>
		/// Posts a notification with the given message; noremovable makes it ongoing, so the user
		/// cannot swipe it away.
		/// </summary>
		public static void Notify(string message, bool noremovable = false)
        {
			// Uses the application context, so it also works when called with no activity or
			// running service.
			var builder = new NotificationCompat.Builder(Android.App.Application.Context, "gkChannelId");
			var title = Android.App.Application.Context.GetString(Resource.String.txt_notification_title);

			var notification = builder
				.SetSmallIcon(Resource.Drawable.ic_moise)
				.SetTicker(Android.App.Application.Context.GetString(Resource.String.app_name))
				.SetAutoCancel(true)
				.SetOngoing(noremovable)
				.SetContentTitle(title)
				.SetContentText(message)
				.SetDefaults((int)(NotificationDefaults.All))
				.SetStyle(new NotificationCompat.BigTextStyle()
							.SetBigContentTitle(title)
							.BigText(message)).Build();

			var notificationManager = Android.App.Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
			// A random id per call makes each message a new notification instead of replacing the
			// last one.
			notificationManager.Notify(new Random().Next(999998), notification);
		}
	}
}
