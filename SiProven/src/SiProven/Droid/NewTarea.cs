using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid
{
    /// <summary>
    /// A supervisor creates a task for the crew: a point of sale from the searchable list, a name
    /// and a date. The task is stored like an unplanned visit (PDVList.AddLocalActivity) and sync
    /// sends it; Result.Ok makes the list reload.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.StateHidden)]
    public class NewTarea : BaseActivity
    {
        private PDVAdapter Adapter;
        private PDVList.PuntoVentaListado Seleccionado;
        private DateTime Fecha;
        private EditText Nombre;
        private TextView FechaText, PuntoVentaText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.activity_new_tarea);
            BackToolbar(Resource.String.tarea_title);

            Nombre = FindViewById<EditText>(Resource.Id.txtTareaNombre);
            PuntoVentaText = FindViewById<TextView>(Resource.Id.tvTareaPdv);
            FechaText = FindViewById<TextView>(Resource.Id.tvTareaFecha);

            // Starts on the day of Position.Date, at midnight.
            Fecha = SiProVen.Position.Date.Date;
            UpdateFecha();
            FechaText.Click += (sender, e) =>
            {
                FrameWork.DatePicker.NewInstance(Resource.String.Date_Title, time =>
                {
                    // The picker adds the current time of day; .Date drops it so Fecha stays at
                    // midnight, as the check in OnGuardarClick needs.
                    Fecha = time.Date;
                    UpdateFecha();
                }).Show(SupportFragmentManager, FrameWork.DatePicker.DatePickerTag);
            };

            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);
            // Pull-to-refresh is off; the list loads once, and only Empty's retry reloads it.
            Refresher.Enabled = false;
            Recycler.AddItemDecoration(new UI.DividerItemDecoration(this, Resource.Drawable.divider));

            var filterText = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.buscadorPdv);
            Cls_Utils.Adjust(filterText);
            filterText.QueryTextChange += (sender, e) =>
            {
                // Goes back to the top so the first filtered row is in view.
                Recycler.ScrollToPosition(0);
                Adapter?.Filter.InvokeFilter(e.NewText);
            };
            filterText.QueryTextSubmit += (sender, e) => Adapter?.Filter.InvokeFilter(e.Query);

            FindViewById<Button>(Resource.Id.btnTareaGuardar).Click += OnGuardarClick;

            Load();
        }

        private void UpdateFecha()
        {
            FechaText.Text = Fecha.ToString("dd/MM/yyyy");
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
                var items = await PDVList.GetPuntosVenta();
                if (items.Count > 0)
                {
                    Adapter = new PDVAdapter(this, items);
                    Adapter.ItemClick += (sender, position) =>
                    {
                        // The cast skips any row that is not a point of sale. Seleccionado is set
                        // only here, and saving needs it.
                        var pdv = Adapter.Items[position] as PDVList.PuntoVentaListado;
                        if (pdv != null)
                        {
                            Seleccionado = pdv;
                            PuntoVentaText.Text = string.Format("{0} - {1}", pdv.sucursal, pdv.nombre_cadena);
                        }
                    };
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

        private async void OnGuardarClick(object sender, EventArgs e)
        {
            // Trimmed so that a name made only of spaces counts as empty.
            string nombre = Nombre.Text?.Trim();
            if (Seleccionado == null)
            {
                Cls_Utils.Toast(this, Resource.String.tarea_error_pdv, ToastLength.Long);
                return;
            }
            if (string.IsNullOrEmpty(nombre))
            {
                Nombre.Error = GetString(Resource.String.tarea_error_nombre);
                return;
            }
            // Fecha is always at midnight, so today passes this check and only earlier days are
            // rejected.
            if (Fecha < DateTime.Now.Date)
            {
                Cls_Utils.Toast(this, Resource.String.tarea_error_fecha, ToastLength.Long);
                return;
            }

            ShowLoader(Resource.String.pdv_loader_guardar, false);
            try
            {
                // A task has no service, so servicioId is null. AddLocalActivity keeps only the
                // day of Fecha, as yyyy-MM-dd.
                await PDVList.AddLocalActivity(Seleccionado.punto_venta_id, null, true, nombre, Fecha);
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.tarea_creada, ToastLength.Long);
                // The caller reloads its list only when it gets Result.Ok, so this is set before
                // finishing.
                SetResult(Result.Ok);
                Cls_Utils.Finish(this);
            }
            catch
            {
                HideLoader();
                Cls_Utils.Toast(this, Resource.String.pdv_error_guardar, ToastLength.Long);
            }
        }
    }
}
