/*
 * Presents a two-column grid of tool tiles that let the user start and end the working day (an
 * Operacion), run a full synchronization and, in debug builds, force a data upload or send the
 * local database file. OnCreate builds the tiles through InitToolView and AddToolItem, loads any
 * operation already open into Current, and enables either the start tile or the finish tile.
 * ToolItemClick routes taps by resource id. StartDay and EndDay both need high-accuracy location
 * and a position fix before they write the operation, and they swap the two tiles through
 * EnableButtons. Between a start and an end, the open operation's id is also kept in app
 * preferences, and results go back to the calling activity through SetResult.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Common.Entities;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Job;
using SiProven.Droid.UI;
using SiProVen.Shared;
using SiProVen.Shared.Application.Component;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Status;
using Component = SiProVen.Shared.Application.Component;
using Toolbar = Android.Widget.Toolbar;
using System.IO;
using Android.Gms.Maps.Model;
using Android.Views;
using SiProVen.Shared.WebServices;
using Android.Support.V7.Widget;

namespace SiProven.Droid
{
    /// <summary>
    /// The screen is locked to portrait; the two static Open overloads launch it either for a
    /// result or as a plain activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ToolsActivity : BaseActivity
    {
        #region Propiedades

        /// <summary>
        /// Adaptador que controla las tareas del recyclerView
        /// </summary>
        public ToolsAdapter Adapter { get; private set; }

        /// <summary>
        /// Treas que se listaran en el recyclerView
        /// </summary>
        public List<ItemTool> Items { get; private set; }

        /// <summary>
        /// Operacion actual
        /// Si es <b>null</b> es que no existe ninguna operacion y habilitaran los checkIns
        /// </summary>
        public Operacion Current { get; private set; }

        #endregion

        #region Eventos de la vista

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // An inactive user is logged out and sent to the root screen, and the early return
            // skips building the layout and tiles entirely.
            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.layout_tools);
            BackToolbar(Resource.String.simple_tools);
            InitToolView();

            // Validar si esta activo o no el checkIn
            Current = SiProVen.Current.IsDayInitialized();
            // Current drives the tile state: when an operation is open, only the finish tile is
            // enabled, otherwise only the start tile is.
            if (Current != null)
                EnableButtons(false, true);
            else
                EnableButtons(true, false);
        }

        #endregion

        #region Metodos de la vista

        #region Tools

        /// <summary>
        /// Iniciliza los recursos para mostrar la lista de herramientas disponibles
        /// </summary>
        private void InitToolView()
        {
            // Recycler is used right after this call, so this initialization must come first.
            Init(Component.View.RecyclerView);
            // Two columns per row; the spacing decoration added below uses the grid_separation
            // dimension.
            Recycler.SetLayoutManager(new GridLayoutManager(this, 2));
            Items = new List<ItemTool>();

            // Opciones del menu
            AddToolItem(Resource.Id.ivStartDay, Resource.String.simple_start_day, Resource.Drawable.ic_start_day, true);
            // The three core tiles are always added enabled; OnCreate then calls EnableButtons to
            // disable one of the start and finish tiles.
            AddToolItem(Resource.Id.ivFinishDay, Resource.String.simple_end_day, Resource.Drawable.ic_finish_day, true);
            AddToolItem(Resource.Id.ivSync, Resource.String.service_sync_all, Resource.Drawable.ic_synchronize, true);

            // Opciones que solo seran visibles en modo debug
            if (SiProVen.Current.IsDebug)
            {
                // The enable argument is IsDebug, which is true inside this branch, so these two
                // tiles are always enabled when they appear.
                AddToolItem(Resource.Id.ivUploadData, Resource.String.tool_force_uploading, Resource.Drawable.ic_force_uploading, SiProVen.Current.IsDebug);
                AddToolItem(Resource.Id.ivUploadDatabase, Resource.String.tool_upload_database, Resource.Drawable.ic_upload_database, SiProVen.Current.IsDebug);
            }

            Adapter = new ToolsAdapter(Items);
            Recycler.AddItemDecoration(new GridSpacesItemDecoration((int)Resources.GetDimension(Resource.Dimension.grid_separation)));
            Recycler.SetAdapter(Adapter);
            // The adapter wraps the same Items list, so a click position maps directly to an index
            // in Items.
            Adapter.ItemClick += ToolItemClick;
        }

        #region Eventos

        /// <summary>
        /// Cuando se regrese en el activity mandar bandera de actualizacion de las respuestas y el menu
        /// </summary>
        /// <param name="requestCode">Identificador del activity</param>
        /// <param name="resultCode">Resultado dada por el otro activity</param>
        /// <param name="data">Datos regresados por el otro activity</param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Only an Ok result from the force-upload screen, launched with
            // FromCheckOutRequestCode, is passed on as Ok to this activity's caller; any other
            // result leaves the result untouched.
            if (resultCode == Result.Ok && requestCode == FromCheckOutRequestCode)
                SetResult(Result.Ok);
        }

        /// <summary>
        /// Evento que se dispara cuando se presiona la opcion de menu
        /// </summary>
        /// <param name="sender">Lista donde esta la herramienta</param>
        /// <param name="position">Posicion de la opcion</param>
        private void ToolItemClick(object sender, int position)
        {
            ItemTool tool = Items[position];

            // Disabled tiles ignore taps, which is what stops the start or finish action from
            // running while its tile is greyed out.
            if (tool.Enable == false)
                return;

            // An id that matches none of the cases does nothing.
            switch (tool.Id)
            {
                // Forzar subida de datos
                case Resource.Id.ivUploadData:
                    // The force-upload screen is opened with FromCheckOutRequestCode so that its
                    // result reaches OnActivityResult above.
                    Cls_Utils.StartActivityForResult(this, new Intent(this, typeof(ForzeSyncActivity)), FromCheckOutRequestCode);
                    break;

                // Sincronizar
                case Resource.Id.ivSync:
                    Synchronize();
                    break;

                // Subir base de datos
                case Resource.Id.ivUploadDatabase:
                    UploadDatabase();
                    break;

                // Iniciar dia
                case Resource.Id.ivStartDay:
                    StartDay();
                    break;

                // Finalizar dia
                case Resource.Id.ivFinishDay:
                    EndDay();
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Iniciar la operacion
        /// </summary>
        public void StartDay()
        {
            // All of the start-day work runs inside the callback passed to the location-permission
            // check.
            AppPermissions.CheckLocationPermission(this,
            async () =>
            {
                // Without the high-accuracy location setting, only the settings alert is shown;
                // the loader has not been shown yet, so there is nothing to hide.
                if(!SiProVen.Current.IsHighAccuracyConfig)
                {
                    SiProVen.ShowSettingsAlert(this);
                    return;
                }

                // The loader appears before the location await and is hidden either in the finally
                // block or in the else branch when no position is obtained.
                ShowLoader(Resource.String.start_operation_loader, false);
                Position.Position position = await Cls_Utils.GetLocationAsync(this);
                if (position != null)
                {
                    try
                    {
                        // Status 1 marks an open operation; EndDay sets 2 when closing it. The
                        // start time is local time, written without a time-zone marker.
                        Operacion operation = new Operacion
                        {
                            cuadrilla_id = Cls_Login.CuadrillaId,
                            fecha_inicio = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                            user_id = Cls_Login.UserId,
                            estatus = (int)Operacion.Status.Iniciada,
                            indicator = (int)position.Indicator
                        };

                        // The monitor tick for InicioOperacion is recorded before the insert, so
                        // it is logged even if saving the operation then fails.
                        position.Date = DateTime.Now;
                        SiProven.Droid.Job.MonitorJob.Tick(this, Monitor.Type.InicioOperacion, position, false);

                        // Guardar operacion
                        if (await Repository.Instance.Connection.InsertAsync(operation) == 1)
                        {
                            // The insert reported exactly one row, so the operation is adopted as
                            // the current one; any other count goes to the else branch.
                            Current = operation;

                            // After a successful start, the sync job is started and location
                            // updates begin; EndDay stops both when the day is closed.
                            SiProven.Droid.Job.SyncJob.StartNow(false, false);
                            StartLocationUpdates();
                            // The new operation id is stored under this preference key, and EndDay
                            // removes the key after a successful close.
                            AppPreferences.Instance.Editor.PutInt("GKMobileCurrentOperation", operation.operacion_id.Value).Apply();
                            Cls_Utils.Toast(this, Resource.String.start_operation_established, ToastLength.Long);
                            EnableButtons(false, true);
                        }
                        else
                        {
                            // The operation was not stored, so the start tile stays enabled and
                            // the user can try again.
                            Cls_Utils.SnackBar(RootLayout, Resource.String.error_operation_not_start);
                            EnableButtons(true, false);
                        }
                    }
                    catch
                    {
                        // Any exception while building, ticking or inserting the operation gives
                        // the same message as a failed insert and keeps start enabled.
                        Cls_Utils.SnackBar(RootLayout, Resource.String.error_operation_not_start);
                        EnableButtons(true, false);
                    }
                    finally { HideLoader(); }
                }
                else
                {
                    HideLoader();
                    Cls_Utils.Toast(this, Resource.String.error_get_location, ToastLength.Long);
                }
            });
        }

        /// <summary>
        /// Finalizar la operacion
        /// </summary>
        public void EndDay()
        {
            // With no open operation there is nothing to close, so no permission check or dialog
            // is shown.
            if (Current == null)
                return;

            AppPermissions.CheckLocationPermission(this,
            () =>
            {
                // The accept handler does the closing; the cancel handler is empty, so cancelling
                // leaves everything as it was.
                Cls_Utils.Confirm(this, Resource.String.simple_end_day, Resource.String.confirm_end_day, Resource.String.accept, async (a, b) =>
                {
                    if (!SiProVen.Current.IsHighAccuracyConfig)
                    {
                        SiProVen.ShowSettingsAlert(this);
                        return;
                    }

                    // This loader is hidden in the finally block on every path, including the path
                    // where no location is obtained.
                    ShowLoader(Resource.String.loader_check_end_day, false);

                    try
                    {
                        // The location is requested inside the try, so a failure here is caught
                        // and leaves the finish tile enabled.
                        Position.Position position = await Cls_Utils.GetLocationAsync(this);
                        if (position != null)
                        {
                            position.Date = DateTime.Now;
                            // The FinOperacion tick is recorded before the update, so it is logged
                            // even if the update fails.
                            SiProven.Droid.Job.MonitorJob.Tick(this, Monitor.Type.FinOperacion, position, false);

                            // These fields are changed on Current before the update, so they stay
                            // changed in memory even when the update does not affect exactly one
                            // row.
                            Current.fecha_fin = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
                            Current.estatus = (int)Operacion.Status.Finalizada;
                            Current.indicator = (int)position.Indicator;

                            // Actualizar la operacion
                            if (await Repository.Instance.Connection.UpdateAsync(Current) == 1)
                            {
                                // After a successful close, the steps run in this order: clear the
                                // stored operation id, stop the sync job, stop location updates,
                                // show the sync message, run the file cleaner, then reinitialize
                                // the service.
                                AppPreferences.Instance.Editor.Remove("GKMobileCurrentOperation").Apply();
                                SiProven.Droid.Job.SyncJob.Stop(true);
                                StopLocationUpdates();

                                SetLoaderMessage(Resource.String.loader_sync_end_day, false);

                                // Eliminar archivos
                                await GKCleaner.Execute();
                                SiProVen.Current.InitService(true);

                                EnableButtons(true, false);
                                // Current is cleared last, so the guard at the top of EndDay
                                // blocks a second close until a new day is started.
                                Current = null;
                            }
                            else
                            {
                                Cls_Utils.SnackBar(RootLayout, Resource.String.error_operation_not_end);
                                // The update did not affect one row, so the operation stays open
                                // and the finish tile stays enabled.
                                EnableButtons(false, true);
                            }
                        }
                        else
                            Cls_Utils.Toast(this, Resource.String.error_get_location, ToastLength.Long);
                    }
                    catch (Exception)
                    {
                        // Any exception leaves the day open, with the finish tile enabled and the
                        // start tile unchanged.
                        EnableButtons(false, true);
                        Cls_Utils.SnackBar(RootLayout, Resource.String.error_operation_not_end);
                    }
                    finally { HideLoader(); }
                }, Resource.String.cancel, (a, b) =>
                {

                }, Resource.Drawable.ic_finish_day);
            });

        }

        /// <summary>
        /// Habilitar o desabilitar las opciones de checkIn y checkOut
        /// </summary>
        /// <param name="start">Valor que indica si se habilitara la tool de Checkin</param>
        /// <param name="end">Valor que indica si se habilitara la tool de Checkout</param>
        public void EnableButtons(bool start, bool end)
        {
            // FindIndex returns -1 when a tile is not in the list, and the checks below skip that
            // tile.
            Int32 start_position = Items.FindIndex(i => i.Id == Resource.Id.ivStartDay);
            Int32 finish_position = Items.FindIndex(i => i.Id == Resource.Id.ivFinishDay);

            if (start_position != -1)
            {
                Items[start_position].Enable = start;
                // The adapter is notified starting at the changed tile's index so the grid redraws
                // that tile's enabled state.
                Adapter.NotifyItemRangeChanged(start_position, Items.Count);
            }

            if (finish_position != -1)
            {
                Items[finish_position].Enable = end;
                Adapter.NotifyItemRangeChanged(finish_position, Items.Count);
            }
        }

        /// <summary>
        /// Subir la base de datos
        /// </summary>
        private void UploadDatabase()
        {
            // The upload runs only after the user confirms; the cancel handler does nothing.
            Cls_Utils.Confirm(this, Resource.String.service_uploading_data_title, Resource.String.service_uploading_database, Resource.String.tool_upload_database, async (a, b) =>
            {
                ShowLoader(Resource.String.service_uploading_data_action, true);

                try
                {
                    // The database file is looked up by its fixed name in local storage, and a
                    // missing file leads to the not-found toast.
                    String dbPath = FileAccessHelper.GetLocalFilePath("siproven.db3");

                    if (File.Exists(dbPath))
                    {
                        // Guardar los cambios de la db
                        await Repository.Instance.Commit();

                        // The file size is read after the commit, so it reflects the saved state
                        // that is uploaded and shown in the success alert.
                        var info = new FileInfo(dbPath);
                        // The database file is sent through the photo upload call as an Imagen
                        // whose ids are all -1, with the path and size taken from the file.
                        Imagen databaseImage = new Imagen
                        {
                            actividad_id = -1,
                            pregunta_id = -1,
                            proceso_id = -1,
                            proceso_actividad = -1,
                            imagen_id = -1,
                            imagen_ruta = dbPath,
                            imagen_tamano = info.Length,
                            user_id = Cls_Login.UserId
                        };

                        Cls_ServiceResponse<Object> response = await Cls_ServiceRequest.Instance.UploadPhoto(databaseImage, NewTokenRequest());

                        // Success requires a response with an Ok status code; the alert shows the
                        // file length formatted by SizeSuffix.
                        if (response != null && response.Status.Code == ResultStatus.ResultCode.Ok)
                        {
                            Cls_Utils.SimpleAlert(this, this.GetString(Resource.String.tool_upload_database),
                                                  String.Format(this.GetString(Resource.String.service_uploading_database_success), Cls_Utils.SizeSuffix(info.Length)),
                                                  false, (f, i) => { }, false);
                        }
                        else
                            Cls_Utils.Toast(this, "La respuesta es " + (response == null ? "null" : "<response>") + (response != null ? response.Status.Code.ToString() : "Sin codigo de respuesta"), Android.Widget.ToastLength.Long);
                    }
                    else
                        Cls_Utils.Toast(this, Resource.String.service_uploading_database_not_found, ToastLength.Long);
                }
                catch (Exception)
                {
                    // Any exception during the commit, file access or upload shows a generic
                    // error, and the finally block hides the loader.
                    Cls_Utils.Toast(this, Resource.String.error_generic, ToastLength.Long);
                }
                finally { HideLoader(); }

            }, Resource.String.cancel, (a, b) =>
            {

            }, Resource.Drawable.ic_upload);
        }

        /// <summary>
        /// Crea una herramienta para la lista
        /// </summary>
        /// <param name="resId">Id del recurso</param>
        /// <param name="resTitle">Id del titulo</param>
        /// <param name="resIcon">Id del icono</param>
        public void AddToolItem(Int32 resId, Int32 resTitle, Int32 resIcon, Boolean enable)
        {
            // The title is resolved to a string when the tile is created, and the enable flag sets
            // the tile's starting state.
            Items.Add(new ItemTool(GetString(resTitle), resIcon, resId, enable));
        }

        /// <summary>
        /// Forzar envio de datos
        /// </summary>
        public void Synchronize()
        {
            // Accepting shows a loader and starts the synchronization; that loader is hidden in
            // OnSynchronizeAll, not here.
            Cls_Utils.Confirm(this, Resource.String.confirm_sync_all, Resource.String.confirm_sync_all_message,
                Resource.String.tool_synchronize, (a, b) =>
                {
                    // The loader is shown before Synchronize is called, and OnSynchronizeAll is
                    // passed as the callback that hides it.
                    ShowLoader(Resource.String.message_sync_all, false);
                    SynchronizationService.Synchronize(this, true, OnSynchronizeAll);
                }, Resource.String.cancel, (a, b) => { }, Resource.Drawable.ic_sync);
        }

        /// <summary>
        /// Evento que se dispara al finalizar la sincronizacion
        /// </summary>
        /// <param name="status">Estato de la subida</param>
        public void OnSynchronizeAll(SynchronizationStatus status)
        {
            try
            {
                // Debug builds show a full report of every upload and download part; missing
                // download parts appear as "Sin respuesta".
                if (SiProVen.Current.IsDebug)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("::SUBIDA::\n\n");
                    builder.Append(String.Format("Preguntas y respuestas: {0}\n", status.Upload.Items.Message));
                    builder.Append(String.Format("CheckIns: {0}\n", status.Upload.CheckIns.Message));
                    builder.Append(String.Format("CheckOuts: {0}\n", status.Upload.CheckOut.Message));
                    builder.Append(String.Format("Procesos-Actividades: {0}\n", status.Upload.ProcesosActividad.Message));
                    builder.Append(String.Format("Monitor: {0}\n", status.Upload.Monitor.Message));
                    builder.Append(String.Format("Fotos: {0}\n\n\n", status.Upload.Photos.Message));

                    builder.Append("::DESCARGA::\n\n");
                    builder.Append(String.Format("Catalogos: {0}\n", status.Download.InfoCatalogos != null ? status.Download.InfoCatalogos.Message : "Sin respuesta"));
                    builder.Append(String.Format("Procesos: {0}\n", status.Download.InfoProcesos != null ? status.Download.InfoProcesos.Message : "Sin respuesta"));
                    builder.Append(String.Format("Actividades: {0}\n\n\n", status.Download.InfoActividades != null ? status.Download.InfoActividades.Message : "Sin respuesta"));

                    Cls_Utils.SimpleAlert(this, GetString(Resource.String.service_sync_all), builder.ToString(), true, (a, b) => { }, true);
                }
                else
                {
                    // The success toast depends only on check-ins, check-outs and items; monitor,
                    // photo and process-activity results are not considered here.
                    Boolean success = status.Upload.CheckIns.IsSuccess && status.Upload.CheckOut.IsSuccess && status.Upload.Items.IsSuccess;
                    Cls_Utils.Toast(this, success ? Resource.String.service_sync_all_success : Resource.String.service_sync_all_failure, ToastLength.Long);

                    // If the user part of the sync did not succeed, the inactive-user dialog is
                    // shown and the user is logged out with an empty continuation.
                    if (!status.User.IsSuccess)
                        ShowInactiveUserDialog((s, e) => KillUser(() => { }));
                }
                // The loader is hidden and Ok is returned on both the debug and the non-debug
                // paths.
                HideLoader();
                SetResult(Result.Ok);
            }
            catch (Exception exc)
            {
                // On an exception the message is toasted and the loader is hidden, but no result
                // is set for the caller.
                Cls_Utils.Toast(this, exc.Message, ToastLength.Long);
                HideLoader();
            }
        }

        #endregion

        #region Control de vista

        /// <summary>
        /// Abre la vista de herramientas con el resultado {Rem: RequestCode realiza inmediatamente la peticion sin espereas respuesta}
        /// </summary>
        /// <param name="pFrom">De <see cref="Activity"/> que se invoca</param>
        /// <param name="pRequestCode">Codigo de peticion</param>
        public static void Open(Activity pFrom, Int32 pRequestCode)
        {
            // With a request code, the caller receives the Ok results set by this screen after
            // synchronizing or after a forced upload.
            Cls_Utils.StartActivityForResult(pFrom, new Intent(pFrom, typeof(ToolsActivity)), pRequestCode);
        }

        /// <summary>
        /// Abre la vista de herramientas
        /// </summary>
        /// <param name="pFrom">De <see cref="Activity"/> que se invoca</param>
        public static void Open(Activity pFrom)
        {
            // Without a request code, any result this screen sets is not delivered to the caller.
            Cls_Utils.StartActivity(pFrom, new Intent(pFrom, typeof(ToolsActivity)));
        }

        #endregion

        #endregion
    }
}
