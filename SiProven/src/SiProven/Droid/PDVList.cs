using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProVen.Shared.Requests;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid
{
    /// <summary>
    /// Searchable list of the crew's points of sale. Choosing one and then one of its services adds
    /// an unplanned visit: a local activity with a temporary id plus the SetActivityRequest that
    /// sync sends to get its server id.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
    public class PDVList : BaseActivity
    {
        /// <summary>
        /// One row of QueryDispatcher.PDVS. It is an ActividadListado so the list adapter and its
        /// search (ActivityFilter, on 'search' and the id) work on it; GetPuntosVenta copies the
        /// point of sale's id and names into the fields the row shows.
        /// </summary>
        public class PuntoVentaListado : ActividadListado
        {
            public int punto_venta_id { get; set; }
            public string nombre_cadena { get; set; }
            public string nombre_estado { get; set; }
            public string nombre_municipio { get; set; }
        }

        public bool IsTarea { get; private set; }
        private PDVAdapter Adapter;

        public static void Open(Activity from, bool isTarea)
        {
            Intent intent = new Intent(from, typeof(PDVList)).PutExtra("SIPROVEN_ACTIVITY_ISTAREA", isTarea);
            Cls_Utils.StartActivityForResult(from, intent, FromCheckOutRequestCode, true);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.activity_pdv_list);
            // A missing extra means an unplanned visit, not a task.
            IsTarea = Intent.GetBooleanExtra("SIPROVEN_ACTIVITY_ISTAREA", false);
            BackToolbar(Resource.String.pdv_title);

            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);
            Refresher.Enabled = false;
            Recycler.AddItemDecoration(new UI.DividerItemDecoration(this, Resource.Drawable.divider));

            var filterText = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.buscadorPdv);
            Cls_Utils.Adjust(filterText);
            filterText.QueryTextChange += (sender, e) =>
            {
                Recycler.ScrollToPosition(0);
                Adapter?.Filter.InvokeFilter(e.NewText);
            };
            filterText.QueryTextSubmit += (sender, e) => Adapter?.Filter.InvokeFilter(e.Query);

            Load();
        }

        private async void Load()
        {
            // The retry action of Empty calls Load again; this guard stops a second load while one
            // is still running.
            if (IsLoading)
                return;
            IsLoading = true;
            Show(Component.View.Progress);
            try
            {
                var items = await GetPuntosVenta();
                if (items.Count > 0)
                {
                    Adapter = new PDVAdapter(this, items);
                    Adapter.ItemClick += OnPuntoVentaClick;
                    Recycler.SetAdapter(Adapter);
                    Show(Component.View.Content);
                }
                else
                {
                    Empty(Resource.String.pdv_empty, Resource.String.Msj_Refresh, Component.Alert.Info, (a, b) => Load());
                }
            }
            catch
            {
                Empty(Resource.String.pdv_error, Resource.String.Msj_Refresh, Component.Alert.Error, (a, b) => Load());
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// The crew's active points of sale as list rows; the row id is the point of sale's id.
        /// </summary>
        public static async Task<List<QueryResult>> GetPuntosVenta()
        {
            var rows = await Repository.Instance.Connection.QueryAsync<PuntoVentaListado>(QueryDispatcher.PDVS());
            foreach (var row in rows)
            {
                // The row id is the point of sale's id, not an activity id; the adapter's search
                // and the click handlers read it this way.
                row.actividad_id = row.punto_venta_id;
                row.nombre = row.nombre_cadena;
                // Municipality "A" and state "B" give "A, B".
                row.descripcion = string.Format("{0}, {1}", row.nombre_municipio, row.nombre_estado);
            }
            // Rows keep their real type behind QueryResult, so the click handlers can cast back to
            // PuntoVentaListado.
            return rows.Cast<QueryResult>().ToList();
        }

        private async void OnPuntoVentaClick(object sender, int position)
        {
            var pdv = Adapter.Items[position] as PuntoVentaListado;
            if (pdv == null)
                return;

            List<Servicio> servicios;
            try
            {
                int puntoVentaId = pdv.punto_venta_id;
                var puntoVenta = await Repository.Instance.Connection.FindAsync<PuntoVenta>(p => p.punto_venta_id == puntoVentaId);
                // A point of sale missing locally and a failed query both end with an empty list.
                // That shows the "no services" toast and no dialog.
                servicios = puntoVenta == null ? new List<Servicio>()
                    : await Repository.Instance.Connection.QueryAsync<Servicio>(QueryDispatcher.ServicesPDV(puntoVenta));
            }
            catch
            {
                servicios = new List<Servicio>();
            }

            if (servicios.Count == 0)
            {
                Cls_Utils.Toast(this, Resource.String.pdv_sin_servicios, ToastLength.Long);
                return;
            }

            // Stays -1 until a service is tapped; the list opens with nothing checked.
            int selected = -1;
            new AlertDialog.Builder(this)
                .SetTitle(string.Format("{0} - {1}", pdv.sucursal, pdv.nombre_cadena))
                .SetSingleChoiceItems(servicios.Select(s => s.descripcion).ToArray(), -1, (a, b) => selected = b.Which)
                .SetPositiveButton(GetString(Resource.String.pdv_agregar), async (a, b) =>
                {
                    // The builder's buttons always close the dialog. After this toast the user
                    // must tap the point of sale again.
                    if (selected < 0)
                    {
                        Cls_Utils.Toast(this, Resource.String.pdv_elige_servicio, ToastLength.Long);
                        return;
                    }
                    await Add(pdv, servicios[selected]);
                })
                .SetNegativeButton(GetString(Android.Resource.String.Cancel), (a, b) => { })
                .SetCancelable(false)
                .Show();
        }

        private async Task Add(PuntoVentaListado pdv, Servicio servicio)
        {
            ShowLoader(Resource.String.pdv_loader_guardar, false);
            try
            {
                // For a task, the service's description becomes its name. For a visit the name is
                // null.
                await AddLocalActivity(pdv.punto_venta_id, servicio.servicio_id, IsTarea, IsTarea ? servicio.descripcion : null, SiProVen.Position.Date);
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.pdv_visita_agregada, ToastLength.Long);
                SetResult(Result.Ok);
                Cls_Utils.Finish(this);
            }
            catch
            {
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.pdv_error_guardar, ToastLength.Long);
            }
        }

        /// <summary>
        /// Inserts, in one transaction, a local activity of the crew with a temporary id
        /// (Repository.GetUniqueId) and the request that sync sends to obtain its server id.
        /// </summary>
        public static async Task AddLocalActivity(int puntoVentaId, int? servicioId, bool isTarea, string nombreTarea, DateTime fecha)
        {
            // The point of sale must exist locally. If it does not, reading cliente_id throws, and
            // both callers catch that and show their save error.
            var puntoVenta = await Repository.Instance.Connection.FindAsync<PuntoVenta>(p => p.punto_venta_id == puntoVentaId);
            // A temporary local id. actividad_server_id stays 0 until sync.
            int actividadId = await Repository.Instance.GetUniqueId();
            // Only the day is kept, as yyyy-MM-dd; the time of day is dropped.
            string fechaPlaneada = fecha.ToString("yyyy-MM-dd");

            var actividad = new Actividad
            {
                actividad_id = actividadId,
                actividad_server_id = 0,
                cliente_id = puntoVenta.cliente_id,
                punto_venta_id = puntoVentaId,
                servicio_id = servicioId,
                cuadrilla_id = Cls_Login.CuadrillaId,
                status = (int)Status.Activo,
                sync = 0,
                is_local = 1,
                is_tarea = isTarea ? 1 : 0,
                autorizada = 0,
                completed = 0,
                fecha_planeada = fechaPlaneada,
                nombre_tarea = nombreTarea,
                first_time = false
            };

            // Carries the same temporary actividad_id and values as the local row. is_tarea is
            // copied from the activity so both agree.
            var request = new SetActivityRequest
            {
                actividad_id = actividadId,
                punto_venta_id = puntoVentaId,
                servicio_id = servicioId,
                cuadrilla_id = Cls_Login.CuadrillaId,
                user_id = Cls_Login.UserId,
                is_tarea = actividad.is_tarea,
                nombre_tarea = nombreTarea,
                fecha_planeada = fechaPlaneada,
                sync = 0
            };

            // One transaction, so the activity is never stored without the request that sync
            // sends, or the request without the activity.
            await Repository.Instance.Connection.RunInTransactionAsync(connection =>
            {
                connection.Insert(actividad);
                connection.Insert(request);
            });
        }
    }
}
