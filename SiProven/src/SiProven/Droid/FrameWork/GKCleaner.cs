/*
 * Deletes local data for finished, synced activities, other than the current one, whose end date
 * is at least a month old. For each such activity it gathers the synced processes, loads their
 * survey questions, deletes answer files, senders and question rows, and then deletes the activity
 * row. It then runs the monitor, error and pending cleanup queries, and finally a vacuum. Each
 * stage has its own try block, so a failure in one stage is logged and the next stage still runs.
 * Execute runs only the database cleanup; DeleteDownLoads separately empties the downloads
 * directory.
 */
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SiProven.Droid.FrameWork
{
	public class GKCleaner
	{
		public static async Task Execute()
		{
			await CleanDatabase();
		}

		public static async Task CleanDatabase()
		{
			try
			{
				int current = await ActividadActualHelper.GetCurrentActivityAsync();
				var actividades = await Repository.Instance.Connection.Table<Actividad>().Where(v => v.fecha_real_final != null && v.fecha_real_final != string.Empty && v.sync == 1 && v.actividad_id != current).ToListAsync();
				// The first condition already implies the second. For example, on March 15 an
				// activity that ended February 15 qualifies, but one that ended February 16 does
				// not. An unparseable date throws here and skips every remaining activity, because
				// the outer catch ends the loop.
				actividades = actividades.Where(v => 
					(DateTime.Parse(v.fecha_real_final, null, System.Globalization.DateTimeStyles.AdjustToUniversal).Date <= DateTime.Now.Date.AddMonths(-1))
					&& (DateTime.Parse(v.fecha_real_final, null, System.Globalization.DateTimeStyles.AdjustToUniversal).Date < DateTime.Now.Date)
				).ToList();
				foreach (Actividad actividad in actividades)
				{
					List<ProcesoPDV> procesos = new List<ProcesoPDV>();
					// With no stored process list, processes come from the activity's client and
					// chain. Unless exactly one info row comes back, the list stays empty.
					if (string.IsNullOrEmpty(actividad.procesos))
					{
						var activityInfo = await Repository.Instance.Connection.QueryAsync<ActivityProcessInfo>(QueryDispatcher.ActivityInfo((int)actividad.actividad_id), new object[0]);
						if (activityInfo != null && activityInfo.Count == 1)
						{
							var firstInfo = activityInfo.First();
							procesos = await Repository.Instance.Connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(firstInfo.cliente_id, firstInfo.cadena_id), new object[0]);
						}
					}
					else
					{
						procesos = await Repository.Instance.Connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(actividad.procesos), new object[0]);
					}
					// Unsynced processes are kept, so their answers survive even though the
					// activity row is deleted.
					procesos = procesos.Where(p => p.sync == 1).ToList();

					var procesos_sin_plantilla = procesos.Where(p => p.is_plantilla == 0).ToList();
					var procesos_plantilla = procesos.Where(p => p.is_plantilla == 1).ToList();
					var procesos_a_limpiar = new List<ProcesoPDV>();
					procesos_a_limpiar.AddRange(procesos_sin_plantilla);
					// Each template process expands into one entry per ProcesoActividad row of
					// this activity. Each entry carries that row's proceso_actividad_id, so every
					// template instance's answers get loaded.
					foreach (var _procesoTemplate in procesos_plantilla)
					{
						var _proceso_plantilla_actividad = await Repository.Instance.Connection.Table<ProcesoActividad>().Where(a => a.actividad_id == actividad.actividad_id && a.proceso_id == _procesoTemplate.proceso_id && a.is_plantilla == 1).ToListAsync();
						foreach (var ppa in _proceso_plantilla_actividad)
						{
							var nppa = new ProcesoPDV
							{
								actividad_id = _procesoTemplate.actividad_id,
								proceso_id = _procesoTemplate.proceso_id,
								nombre = _procesoTemplate.nombre,
								cadena_id = _procesoTemplate.cadena_id,
								cliente_id = _procesoTemplate.cliente_id,
								is_tarea = _procesoTemplate.is_tarea,
								is_obligatorio = _procesoTemplate.is_obligatorio,
								is_excepcion = _procesoTemplate.is_excepcion,
								proceso_actividad = (int)ppa.proceso_actividad_id,
								status = _procesoTemplate.status,
								is_plantilla = ppa.is_plantilla
							};
							procesos_a_limpiar.Add(nppa);
						}
					}

					foreach (ProcesoPDV p in procesos_a_limpiar)
					{
						List<Pregunta> lista = await EncuestaTareaActivity.InitEncuesta((int)actividad.actividad_id, (int)p.proceso_id, p.proceso_actividad, p.is_plantilla == 1, false);
						foreach (Pregunta pregunta in lista)
						{
							if (pregunta.IsFile && !string.IsNullOrEmpty(pregunta.GetAnswer()))
							{
								try
								{
									// A file question's answer holds the file path. If the file
									// can't be deleted, the failure is only logged and the rows
									// are still removed.
									File.Delete(pregunta.GetAnswer());
								}
								catch (Exception ex)
								{
									SiProVen.Debug(ex.Message);
								}
							}
							if (pregunta.Sender != null)
							{
								await Repository.Instance.Connection.DeleteAsync(pregunta.Sender);
							}
							await Repository.Instance.Connection.DeleteAsync(pregunta);
						}
					}
					// The activity is removed only after all of its questions, so an earlier
					// exception leaves the activity row in place.
					await Repository.Instance.Connection.DeleteAsync(actividad);
				}
			}
			catch (Exception ex)
			{
				SiProVen.Debug(ex.Message);
			}
			try
			{
				await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.MonitorCleaner, new object[0]);
				await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.ErrorsCleaner, new object[0]);
				await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.PendingsCleaner, new object[0]);
			}
			catch (Exception ex)
			{
				SiProVen.Debug(ex.Message);
			}
			try
			{
				// The vacuum runs last so it can reclaim the space freed by the deletions above.
				await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.Vacuum, new object[0]);
			}
			catch (Exception ex)
			{
				SiProVen.Debug(ex.Message);
			}
		}

		public static async Task DeleteDownLoads()
		{
			await Task.Run(delegate ()
			{
				// Failures are caught per file, but an exception from GetFiles itself reaches the
				// caller through the await.
				foreach (string item in Directory.GetFiles(FileAccessHelper.GetDirectory(FileAccessHelper.Directory.Downloads)))
				{
					try
					{
						File.Delete(item);
					}
					catch (Exception ex)
					{
						SiProVen.Debug(ex.Message);
					}
				}
			});
		}
	}
}
