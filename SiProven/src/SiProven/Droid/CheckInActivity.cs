using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using SiProven.Droid.PopUp;
using SiProVen.Shared.Entities;

namespace SiProven.Droid
{
    /// <summary>
    /// The visit (or task) screen: shows the visit and runs its check-in with photo evidence, the
    /// check-out, and the rejection or cancellation with a reason. Any change returns Result.Ok to
    /// the list; a missing work day returns Result.FirstUser so the list opens the tools screen.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CheckInActivity : BaseActivity
    {
        /// <summary>
        /// One row of QueryDispatcher.CheckInInfo: the activity columns plus the point of sale's
        /// coordinates, street and branch, the chain name (nombre) and the service or task name
        /// (descripcion).
        /// </summary>
        public class CheckInItem
        {
            /// <summary>
            /// Property names are the query's column names, and the row mapping matches them by
            /// name. A renamed property stays at its default.
            /// </summary>
            public int actividad_id { get; set; }
            /// <summary>
            /// 1 marks a task; Bind compares with 1.
            /// </summary>
            public int is_tarea { get; set; }
            public int autorizada { get; set; }
            public string fecha_planeada { get; set; }
            public string fecha_real_inicio { get; set; }
            public string fecha_real_final { get; set; }
            public double? latitude { get; set; }
            public double? longitude { get; set; }
            public string calle { get; set; }
            public string sucursal { get; set; }
            public string nombre { get; set; }
            public string descripcion { get; set; }

            /// <summary>
            /// Checked in once fecha_real_inicio holds any text.
            /// </summary>
            public bool IsCheckedIn => !string.IsNullOrEmpty(fecha_real_inicio);

            /// <summary>
            /// CheckOut always writes fecha_real_final and autorizada = FORZADA.
            /// </summary>
            public bool IsFinished => autorizada == (int)Finalizada.FORZADA || !string.IsNullOrEmpty(fecha_real_final);
        }

        public int ActividadId { get; private set; }
        public bool IsTarea { get; private set; }
        public CheckInItem Item { get; private set; }

        private TextView TxtCadena, TxtSucursal, TxtDireccion, TxtServicio, TxtFecha, TxtEstado;
        private Button BtnCheckIn, BtnProcesos, BtnCheckOut, BtnRechazo, BtnCancelar;

        public static void Open(Activity from, int actividad_id, bool isTarea)
        {
            // OnCreate reads these keys and OnSaveInstanceState writes them, so all three places
            // must use the same strings.
            Intent intent = new Intent(from, typeof(CheckInActivity))
                .PutExtra("SIPROVEN_ACTIVITY_ID", actividad_id)
                .PutExtra("SIPROVEN_ACTIVITY_ISTAREA", isTarea);
            // The caller tells this screen's result apart by FromCheckOutRequestCode.
            Cls_Utils.StartActivityForResult(from, intent, FromCheckOutRequestCode, true);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (AppPreferences.Instance.IsUserInactive)
            {
                // Returning before SetContentView leaves the buttons null, and OnResume checks
                // that to skip Load.
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.activity_check_in);

            // A restored state takes precedence over the intent extras. A missing id reads as -1.
            if (savedInstanceState != null)
            {
                ActividadId = savedInstanceState.GetInt("SIPROVEN_ACTIVITY_ID", -1);
                IsTarea = savedInstanceState.GetBoolean("SIPROVEN_ACTIVITY_ISTAREA", false);
            }
            else
            {
                ActividadId = Intent.GetIntExtra("SIPROVEN_ACTIVITY_ID", -1);
                IsTarea = Intent.GetBooleanExtra("SIPROVEN_ACTIVITY_ISTAREA", false);
            }

            BackToolbar(IsTarea ? Resource.String.checkin_title_tarea : Resource.String.checkin_title_visita);

            TxtCadena = FindViewById<TextView>(Resource.Id.tvCheckInCadena);
            TxtSucursal = FindViewById<TextView>(Resource.Id.tvCheckInSucursal);
            TxtDireccion = FindViewById<TextView>(Resource.Id.tvCheckInDireccion);
            TxtServicio = FindViewById<TextView>(Resource.Id.tvCheckInServicio);
            TxtFecha = FindViewById<TextView>(Resource.Id.tvCheckInFecha);
            TxtEstado = FindViewById<TextView>(Resource.Id.tvCheckInEstado);

            BtnCheckIn = FindViewById<Button>(Resource.Id.btnCheckIn);
            BtnProcesos = FindViewById<Button>(Resource.Id.btnCheckInProcesos);
            BtnCheckOut = FindViewById<Button>(Resource.Id.btnCheckOut);
            BtnRechazo = FindViewById<Button>(Resource.Id.btnCheckInRechazo);
            BtnCancelar = FindViewById<Button>(Resource.Id.btnCheckInCancelar);

            BtnCheckIn.Click += OnCheckInClick;
            BtnProcesos.Click += (a, b) => ProcesoTareaActivity.Open(this, ActividadId);
            BtnCheckOut.Click += OnCheckOutClick;
            BtnRechazo.Click += OnRechazoClick;
            BtnCancelar.Click += OnCancelarClick;
        }

        /// <summary>
        /// Reloads on every return, so the state reflects what the process list and the surveys
        /// changed.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // BtnCheckIn is null only when OnCreate returned early for an inactive user.
            if (BtnCheckIn != null)
                Load();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("SIPROVEN_ACTIVITY_ID", ActividadId);
            outState.PutBoolean("SIPROVEN_ACTIVITY_ISTAREA", IsTarea);
        }

        private async void Load()
        {
            // Every OnResume calls Load, so this flag keeps two queries from overlapping.
            if (IsLoading)
                return;
            IsLoading = true;
            try
            {
                Item = (await Repository.Instance.Connection.QueryAsync<CheckInItem>(QueryDispatcher.CheckInInfo(false, ActividadId, 0))).FirstOrDefault();
            }
            catch
            {
                // A query error is treated like a missing row.
                Item = null;
            }
            finally
            {
                IsLoading = false;
            }

            // Both cases finish the screen, so Bind never sees a null Item.
            if (Item == null)
            {
                Cls_Utils.Toast(this, Resource.String.checkin_not_found, ToastLength.Long);
                Cls_Utils.Finish(this);
                return;
            }
            Bind();
        }

        private void Bind()
        {
            TxtCadena.Text = Item.nombre;
            TxtSucursal.Text = Item.sucursal;
            TxtDireccion.Text = Item.calle;
            TxtServicio.Text = Item.descripcion;
            TxtFecha.Text = FormatFecha(Item.fecha_planeada);
            TxtEstado.Text = GetString(Item.IsFinished ? Resource.String.checkin_estado_finalizada
                : Item.IsCheckedIn ? Resource.String.checkin_estado_en_curso : Resource.String.checkin_estado_pendiente);

            // A supervisor only looks at tasks; their surveys open read-only.
            bool onlyView = Cls_Login.IsSupervisor && Item.is_tarea == 1;
            // Pending shows check-in and rejection; in progress shows check-out and cancel.
            // Processes show whenever the visit is not pending, so a finished visit, or a
            // supervisor on a task, sees only that button.
            bool pending = !onlyView && !Item.IsFinished && !Item.IsCheckedIn;
            bool inProgress = !onlyView && !Item.IsFinished && Item.IsCheckedIn;

            SetVisible(BtnCheckIn, pending);
            SetVisible(BtnRechazo, pending);
            SetVisible(BtnCheckOut, inProgress);
            SetVisible(BtnCancelar, inProgress);
            SetVisible(BtnProcesos, !pending);
        }

        private static string FormatFecha(string fecha)
        {
            try
            {
                // When formatting throws, a null or empty date shows "-" and any other text shows
                // as stored.
                return fecha.ToSiProVenFormat();
            }
            catch
            {
                return string.IsNullOrEmpty(fecha) ? "-" : fecha;
            }
        }

        private static void SetVisible(Android.Views.View view, bool visible)
        {
            if (visible)
                Cls_Utils.Visible(view);
            else
                Cls_Utils.Gone(view);
        }

        #region Check-in

        /// <summary>
        /// A visit starts only inside an open work day and while no other visit is current.
        /// Without a work day the list is asked (Result.FirstUser) to open the tools screen.
        /// </summary>
        private bool CanStartVisit()
        {
            // A null result means no work day is open.
            if (SiProVen.Current.IsDayInitialized() == null)
            {
                ShowStartDayDialog(Resource.String.Msj_Day_Started_Not_Reached, Resource.String.Msj_Not_Start_Day, (a, b) =>
                {
                    SetResult(Result.FirstUser);
                    Cls_Utils.Finish(this);
                });
                return false;
            }

            // -1 means no current visit. The current visit itself passes.
            int current = ActividadActualHelper.GetCurrentActivity();
            if (current != -1 && current != ActividadId)
            {
                Cls_Utils.SimpleAlert(this, Cls_Utils.ToAppString(Resource.String.checkin_otra_actual, current), false, (a, b) => { }, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Location permission, high-accuracy mode and one location reading, stamped with the
        /// device time, before the action runs.
        /// </summary>
        private void WithLocation(Action<Position.Position> action)
        {
            AppPermissions.CheckLocationPermission(this, async () =>
            {
                // Without high-accuracy mode no reading is taken, and the action does not run.
                if (!SiProVen.Current.IsHighAccuracyConfig)
                {
                    SiProVen.ShowSettingsAlert(this);
                    return;
                }

                ShowLoader(Resource.String.checkin_loader_location, false);
                Position.Position position = null;
                try
                {
                    position = await Cls_Utils.GetLocationAsync(this);
                }
                catch
                {
                    // Any failure while reading is treated as no location.
                    position = null;
                }
                HideLoader();

                if (position == null)
                {
                    Cls_Utils.Toast(this, Resource.String.error_get_location, ToastLength.Long);
                    return;
                }
                // The reading's own time is replaced by the device clock before the action sees
                // it.
                position.Date = DateTime.Now;
                action(position);
            });
        }

        private void OnCheckInClick(object sender, EventArgs e)
        {
            if (!CanStartVisit())
                return;

            WithLocation(position =>
            {
                // The dialog does not close itself on confirm; it is closed here before saving.
                CheckInPhotoDialog.Open(this, async (dialog, args) =>
                {
                    (dialog as CheckInPhotoDialog)?.Dismiss();
                    await CheckIn(position, args.Path);
                }, null);
            });
        }

        private async Task CheckIn(Position.Position position, string photoPath)
        {
            ShowLoader(Resource.String.checkin_loader_saving, false);
            try
            {
                // One timestamp serves both the check-in and the photo record.
                string fecha = position.ToSiProVen();
                await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.CheckIn(fecha, position.Location, ActividadId, (int)position.Indicator));

                // Read after the check-in update, so saving the evidence keeps its columns.
                var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == ActividadId);
                actividad.check_in_photo_evidence = photoPath;
                actividad.check_in_photo_fecha = fecha;
                actividad.check_in_photo_latitude = position.Location.Latitude;
                actividad.check_in_photo_longitude = position.Location.Longitude;
                actividad.sync = 0;
                await Repository.Instance.Connection.UpdateAsync(actividad);

                // The visit becomes current only after both writes succeed, so a failed check-in
                // does not block other visits.
                await ActividadActualHelper.SetCurrentActivity(ActividadId);

                // Set before the process list opens, so the result is already Ok whenever this
                // screen later closes.
                SetResult(Result.Ok);
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.checkin_done, ToastLength.Long);
                // This screen stays underneath and reloads in OnResume when the process list
                // closes.
                ProcesoTareaActivity.Open(this, ActividadId);
            }
            catch
            {
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.checkin_error, ToastLength.Long);
            }
        }

        #endregion

        #region Check-out, rechazo y cancelación

        private async void OnCheckOutClick(object sender, EventArgs e)
        {
            List<string> pending;
            try
            {
                // Any error reading the processes stops the check-out.
                pending = await PendingObligatoryProcesses();
            }
            catch
            {
                Cls_Utils.Toast(this, Resource.String.checkin_error, ToastLength.Long);
                return;
            }

            // Check-out waits until every obligatory, non-template process is complete. The alert
            // lists their names joined by ", ".
            if (pending.Count > 0)
            {
                Cls_Utils.SimpleAlert(this, GetString(Resource.String.checkin_checkout),
                    Cls_Utils.ToAppString(Resource.String.checkin_obligatorios_pendientes, string.Join(", ", pending)),
                    false, (a, b) => { }, true);
                return;
            }

            // The location is read only after the user confirms.
            Cls_Utils.Confirm(this, Resource.String.checkin_checkout, Resource.String.checkin_confirmar_checkout,
                Android.Resource.String.Ok, (a, b) => WithLocation(position => CloseVisit(position, null)),
                Android.Resource.String.Cancel, (a, b) => { });
        }

        /// <summary>
        /// A rejection happens before the check-in, so it needs the same conditions as one.
        /// </summary>
        private void OnRechazoClick(object sender, EventArgs e)
        {
            if (!CanStartVisit())
                return;
            // Rejection and cancellation differ only in this flag. The reason the dialog returns
            // becomes CloseVisit's motivo.
            ForceCheckOutDialog.Open(this, true, motivo => WithLocation(position => CloseVisit(position, motivo)));
        }

        private void OnCancelarClick(object sender, EventArgs e)
        {
            // There is no CanStartVisit check here because the cancel button shows only for a
            // visit already checked in.
            ForceCheckOutDialog.Open(this, false, motivo => WithLocation(position => CloseVisit(position, motivo)));
        }

        /// <summary>
        /// Names of the obligatory processes whose survey is not finished.
        /// </summary>
        private async Task<List<string>> PendingObligatoryProcesses()
        {
            var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == ActividadId);
            var procesos = await ProcesoTareaActivity.GetProcesos(actividad);
            // Template processes (is_plantilla not 0) never block check-out.
            return procesos.Where(p => p.Proceso.IsObligatorio && p.Proceso.is_plantilla == 0 && !p.IsComplete)
                .Select(p => p.Nombre).ToList();
        }

        /// <summary>
        /// Check-out; with a reason it is a rejection or cancellation. A visit rejected before its
        /// check-in gets the check-in at the same time and place, so sync sends both.
        /// </summary>
        private async void CloseVisit(Position.Position position, string motivo)
        {
            ShowLoader(Resource.String.checkin_loader_saving, false);
            try
            {
                string fecha = position.ToSiProVen();
                int indicator = (int)position.Indicator;
                // Item holds the state read by the last Load. A visit that is not checked in
                // reaches here only through a rejection.
                if (!Item.IsCheckedIn)
                {
                    await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.CheckIn(fecha, position.Location, ActividadId, indicator));
                }
                await Repository.Instance.Connection.ExecuteAsync(QueryDispatcher.CheckOut(fecha, position.Location, ActividadId, indicator, motivo));

                var actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == ActividadId);
                actividad.sync = 0;
                await Repository.Instance.Connection.UpdateAsync(actividad);

                // CloseVisit never makes a visit current, so a visit rejected before its check-in
                // may not be the current one. Only this visit's mark is cleared.
                if (ActividadActualHelper.GetCurrentActivity() == ActividadId)
                {
                    await ActividadActualHelper.RemoveCurrentActivity();
                }

                HideLoader();
                // An empty reason counts as a plain check-out for the message.
                Cls_Utils.Toast(this, string.IsNullOrEmpty(motivo) ? Resource.String.checkin_checkout_done : Resource.String.checkin_cerrada_motivo, ToastLength.Long);
                SetResult(Result.Ok);
                Cls_Utils.Finish(this);
            }
            catch
            {
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.checkin_error, ToastLength.Long);
            }
        }

        #endregion
    }
}
