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
using SiProven.Droid.PopUp;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid
{
    /// <summary>
    /// The processes of one visit, each with its completion mark; a tap opens its survey. Template
    /// processes are added through ProcessTemplateDialog and the visit's files are listed by
    /// FileHelper.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProcesoTareaActivity : BaseActivity
    {
        /// <summary>
        /// A process of the visit with its proceso_actividad row (null until its survey is opened).
        /// Template instances carry their own row and name.
        /// </summary>
        public class ProcesoItem
        {
            public ProcesoPDV Proceso { get; set; }
            public ProcesoActividad Sender { get; set; }

            public bool IsPlantilla => Sender != null && Sender.is_plantilla == 1;
            public bool IsComplete => Sender != null && Sender.IsComplete;
            public string Nombre => IsPlantilla && !string.IsNullOrEmpty(Sender.nombre_plantila) ? Sender.nombre_plantila : Proceso.nombre;
        }

        public int ActividadId { get; private set; }
        private Actividad Actividad;
        private ProcesoAdapter Adapter;
        private Button BtnPlantillas;

        /// <summary>
        /// Surveys open read-only once the visit is finished, and for a supervisor looking at a task.
        /// </summary>
        private bool ReadOnly => Actividad != null && (Actividad.autorizada == (int)Finalizada.FORZADA || (Cls_Login.IsSupervisor && Actividad.IsTarea));

        public static void Open(Activity from, int actividad_id)
        {
            Cls_Utils.StartActivity(from, new Intent(from, typeof(ProcesoTareaActivity)).PutExtra("SIPROVEN_ACTIVITY_ID", actividad_id), true);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.activity_proceso_tarea);
            ActividadId = savedInstanceState != null
                ? savedInstanceState.GetInt("SIPROVEN_ACTIVITY_ID", -1)
                : Intent.GetIntExtra("SIPROVEN_ACTIVITY_ID", -1);

            BackToolbar(Resource.String.proceso_title);

            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);
            Recycler.AddItemDecoration(new UI.DividerItemDecoration(this, Resource.Drawable.divider));
            Refresher.Refresh += (a, b) => Load();

            BtnPlantillas = FindViewById<Button>(Resource.Id.btnProcesoPlantillas);
            BtnPlantillas.Click += (a, b) =>
            {
                if (Actividad != null)
                    ProcessTemplateDialog.Open(this, Actividad, OnPlantillaSeleccionada);
            };
            FindViewById<Button>(Resource.Id.btnProcesoArchivos).Click += (a, b) => FileHelper.ShowFilesOf(this, ActividadId);

            Load();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("SIPROVEN_ACTIVITY_ID", ActividadId);
        }

        /// <summary>
        /// A finished survey changes the completion marks, and a template opened from the dialog
        /// adds a row even when its survey is left unfinished.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == EncuestaTareaActivity.RequestCodeFinalize)
            {
                Load();
            }
        }

        private async void Load()
        {
            if (IsLoading)
                return;
            IsLoading = true;
            Show(Component.View.Progress);
            try
            {
                Actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == ActividadId);
                var items = Actividad != null ? await GetProcesos(Actividad) : new List<ProcesoItem>();

                if (ReadOnly)
                    Cls_Utils.Gone(BtnPlantillas);
                else
                    Cls_Utils.Visible(BtnPlantillas);

                if (items.Count > 0)
                {
                    Adapter = new ProcesoAdapter(this, items);
                    Adapter.ItemClick += OnProcesoClick;
                    Recycler.SetAdapter(Adapter);
                    Show(Component.View.Content);
                }
                else
                {
                    Empty(Resource.String.proceso_empty, Resource.String.Msj_Refresh, Component.Alert.Info, (a, b) => Load());
                }
            }
            catch
            {
                Empty(Resource.String.proceso_error, Resource.String.Msj_Refresh, Component.Alert.Error, (a, b) => Load());
            }
            finally
            {
                if (Refresher.Refreshing)
                    Refresher.Refreshing = false;
                IsLoading = false;
            }
        }

        private void OnProcesoClick(object sender, int position)
        {
            var item = Adapter.Items[position];
            EncuestaTareaActivity.Open(this, ActividadId, item.Proceso.proceso_id.Value,
                item.IsPlantilla ? item.Sender.proceso_actividad_id.Value : 0,
                item.IsPlantilla ? 1 : 0, ReadOnly || item.IsComplete);
        }

        /// <summary>
        /// A chosen template becomes a new named proceso_actividad row of the activity the template
        /// belongs to (this visit or a task at the same point of sale), and its survey opens.
        /// </summary>
        private async void OnPlantillaSeleccionada(object sender, ProcesoPDV proceso)
        {
            try
            {
                var instancia = new ProcesoActividad
                {
                    actividad_id = proceso.actividad_id,
                    proceso_id = proceso.proceso_id.Value,
                    is_plantilla = 1,
                    nombre_plantila = proceso.nombre,
                    is_complete = 0,
                    sync = 0
                };
                if (await Repository.Instance.Connection.InsertAsync(instancia) == 1)
                {
                    EncuestaTareaActivity.Open(this, proceso.actividad_id, proceso.proceso_id.Value, instancia.proceso_actividad_id.Value, 1, false);
                    return;
                }
            }
            catch
            {
            }
            Cls_Utils.Toast(this, Resource.String.proceso_plantilla_error, ToastLength.Long);
        }

        /// <summary>
        /// The visit's processes: the ids listed in actividad.procesos, or else those of its client
        /// and chain. Template processes are not listed themselves; each saved instance of one is.
        /// </summary>
        public static async Task<List<ProcesoItem>> GetProcesos(Actividad actividad)
        {
            var connection = Repository.Instance.Connection;
            int actividadId = actividad.actividad_id.Value;
            List<ProcesoPDV> procesos;
            if (string.IsNullOrEmpty(actividad.procesos))
            {
                var info = (await connection.QueryAsync<ActivityProcessInfo>(QueryDispatcher.ActivityInfo(actividadId))).FirstOrDefault();
                procesos = info == null ? new List<ProcesoPDV>()
                    : await connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(info.cliente_id, info.cadena_id, actividad.IsTarea, actividad.IsNoProgramada == SiNo.Si));
            }
            else
            {
                procesos = await connection.QueryAsync<ProcesoPDV>(QueryDispatcher.ProcessInActivity(actividad.procesos));
            }

            var registros = await connection.Table<ProcesoActividad>().Where(pa => pa.actividad_id == actividadId).ToListAsync();

            var items = procesos.Where(p => p.is_plantilla == 0)
                .Select(p => new ProcesoItem
                {
                    Proceso = p,
                    Sender = registros.FirstOrDefault(pa => pa.is_plantilla != 1 && pa.proceso_id == p.proceso_id)
                }).ToList();

            foreach (var instancia in registros.Where(pa => pa.is_plantilla == 1))
            {
                int procesoId = instancia.proceso_id;
                var proceso = await connection.FindAsync<ProcesoPDV>(p => p.proceso_id == procesoId);
                if (proceso != null)
                {
                    items.Add(new ProcesoItem { Proceso = proceso, Sender = instancia });
                }
            }
            return items;
        }

        /// <summary>
        /// Whether any question that takes an answer has one (gallery: a kept image). Enabled only,
        /// so answers left in questions hidden by a dependency do not count.
        /// </summary>
        public static bool HasAnsweredQuestions(List<Pregunta> preguntas)
        {
            if (preguntas == null)
                return false;

            return preguntas.Any(p =>
            {
                if (!p.Enabled)
                    return false;
                switch (p.TipoRespuesta)
                {
                    case Pregunta.Type.Separador:
                    case Pregunta.Type.Aviso:
                    case Pregunta.Type.ArchivoDescargable:
                    case Pregunta.Type.Formula:
                        return false;
                    case Pregunta.Type.Galeria:
                        return p.Imagenes != null && p.ImagenesValidas.Count > 0;
                    default:
                        return !string.IsNullOrEmpty(p.GetAnswer());
                }
            });
        }
    }
}
