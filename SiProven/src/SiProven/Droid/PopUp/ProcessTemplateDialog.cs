/*
 * Lists the process templates available for an activity, grouped under headers. When the activity
 * is not a task, the list also includes templates from each task at the same client and point of
 * sale found near the device's location. Tapping a template asks for a name through
 * ProcessTemplateNameDialog and asks for confirmation. If a saved template for the same process
 * and activity already has that name, the user is asked again. Commit then renames the chosen
 * object, passes it to the selection handler and closes. Open must set Actividad and BaseActivity
 * before the dialog is created, because Load and the prompts read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProVen;
using SiProVen.Shared.Application;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProven.Droid.Database;
using static SiProven.Droid.FrameWork.Cls_Utils;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid.PopUp
{
    public class ProcessTemplateDialog : BaseDialog
    {
        /// <summary>
        /// Receives the chosen template carrying its new name; it may be null, in which case Commit
        /// only closes the dialog.
        /// </summary>
        EventHandler<ProcesoPDV> SelectedHandler;

        public BaseActivity BaseActivity { get; set; }
        public Actividad Actividad { get; set; }
        public ProcessTemplateAdapter Adapter { get; private set; }

        public ProcessTemplateDialog(EventHandler<ProcesoPDV> _selectedHandler)
        {
            this.SelectedHandler = _selectedHandler;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog__template, null);
            CurrentView = view;
            InitView(view);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetCancelable(false).SetView(view);

            AlertDialog dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);
            dialog.Show();
            return dialog;
        }

        private void InitView(View view)
        {
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.lib_toolbar);
            // Closing from the toolbar allows state loss, so it also works after the activity has
            // saved its state.
            toolbar.ToCloseMode(Resource.String.application_name, () =>
            {
                DismissAllowingStateLoss();
            });

            #region Instancia de componentes
            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);
            // Pull-to-refresh is turned off; the refresher only signals loading while Load runs.
            Refresher.Enabled = false;
            Recycler.AddItemDecoration(new UI.DividerItemDecoration(Activity, Resource.Drawable.divider_lateral));
            #endregion
            // Load is async void and is not awaited, so the view returns before any data arrives.
            Load();
        }

        public static async Task<List<ProcesoPDV>> TemplatesInActivity(Actividad activity)
        {
            var q = QueryDispatcher.ActivityInfo(activity.actividad_id.Value);
            // First() throws if the activity has no info row; the activity id must also be
            // non-null because of .Value.
            var info = (await Repository.Instance.Connection.QueryAsync<ActivityProcessInfo>(q)).First();
            // Templates are filtered by the client and chain from the info row, by whether the
            // activity is a task, and by whether it is unscheduled (IsNoProgramada equal to Si).
            var query = QueryDispatcher.ProcessTemplateInActivity(info.cliente_id, info.cadena_id, 
                activity.IsTarea, activity.IsNoProgramada == SiNo.Si);
            return await Repository.Instance.Connection.QueryAsync<ProcesoPDV>(query);
        }

        public static async Task<List<ProcesoPDV>> TemplatesDefaultInActivity(Actividad activity)
            => (await TemplatesInActivity(activity)).Where(p => p.is_default == 1).ToList();

        /// <summary>
        /// Rebuilds the whole list on each call. It shows the activity's templates under one
        /// header, then each task's templates under a separator, or an empty state whose action
        /// calls Load again.
        /// </summary>
        public override async void Load()
        {
            Show(Component.View.Refresher);

            var _items = new List<QueryResult>();

            var dataInActivity = await TemplatesInActivity(Actividad);
            if (dataInActivity.Count > 0)
            {
                _items.Add(new DateHeader(GetString(Resource.String.label_activity)));
                // Templates are copied into new objects stamped with this dialog's activity id, so
                // a later selection and the duplicate-name check target this activity. Only the
                // listed fields are copied.
                _items.AddRange(dataInActivity.Select(p => new ProcesoPDV()
                {
                    proceso_id = p.proceso_id,
                    actividad_id = Cls_Utilities.ParseTo<int>(Actividad.actividad_id),
                    nombre = p.nombre,
                    is_plantilla = p.is_plantilla,
                    status = p.status
                }));
            }

            // Iterar actividades con existencia de Tareas cuando actividad no es tarea
            if (!Actividad.IsTarea)
            {
                // buscar tareas
                var pos = await Cls_Utils.GetLocationAsync(Activity);
                // Tasks come from the same client and point of sale, filtered using the device
                // position.
                List<Actividad> tasks = await ActivityHelper.GetTasks(Actividad.cliente_id, Actividad.punto_venta_id, pos);
                foreach (var actividad in tasks)
                {
                    var templatesInActivity = await TemplatesInActivity(actividad);
                    // Each task template is tagged with its task's id instead of the dialog's
                    // activity id.
                    templatesInActivity.ForEach(_template => _template.actividad_id = actividad.actividad_id.Value);
                    if (templatesInActivity.Any())
                    {
                        _items.Add(new DateHeader(string.Empty)
                        {
                            IsTareaSeparator = true,
                            Time = $"({actividad.actividad_id}) - {(string.IsNullOrEmpty(actividad.nombre_tarea) ? "-": actividad.nombre_tarea)}"
                        });
                        // Duplicates are removed by proceso_id only within one task, keeping the
                        // first; they are not checked against the activity section.
                        _items.AddRange(templatesInActivity.Distinct(new ProcessTemplateEqualityComparer()));
                    }
                }
            }


            if (_items.Count > 0)
            {
                Adapter = new ProcessTemplateAdapter(Activity, _items);
                // A new adapter is created on each Load, and the click handler is attached to that
                // new adapter.
                Adapter.ItemClick += OnProcesoSeleccionado;

                Recycler.SetAdapter(Adapter);
                Show(Component.View.Content);
            }
            else
            {
                Empty(Resource.String.label_empty_templates, Resource.String.label_create_new, Component.Alert.Info,
                    (a, b) => {Load();});
            }

            SetRefresherState(false);
        }

        void OnProcesoSeleccionado(object sender, int _position)
        {
            // Entries that are not ProcesoPDV, such as headers, give null, so tapping them does
            // nothing.
            var proceso = Adapter.Items[_position] as ProcesoPDV;
            if (proceso != null)
            {
                ProcessTemplateNameDialog.Open(BaseActivity, proceso.nombre, nuevoNombre =>
                {
                    Confirm(BaseActivity, Current.GetString(Resource.String.text_confirmation),
                        Cls_Utils.ToAppString(Resource.String.label_confirmation_save_process_as, nuevoNombre),
                        Resource.String.text_affirmative_quest, async (a, b) =>
                        {
                            // Reads the saved templates of the same process and activity to check
                            // the new name against them.
                            var plantillasGuardadas = await Repository.Instance.Connection.Table<ProcesoActividad>()
                                .Where(p => p.is_plantilla == 1
                                    && p.proceso_id == proceso.proceso_id
                                    && p.actividad_id == proceso.actividad_id)
                                .ToListAsync();
                            // The comparison is exact and case-sensitive. A match asks whether to
                            // save anyway, and Commit runs only if the user accepts.
                            if (plantillasGuardadas.Any(p => p.nombre_plantila.Equals(nuevoNombre)))
                            {
                                Confirm(BaseActivity, Resource.String.text_confirmation,
                                    Resource.String.label_plantilla_Nombre_duplicado,
                                    Resource.String.text_affirmative_quest, (c, d) => 
                                    {
                                        Commit(sender, proceso, nuevoNombre);
                                    },
                                    Resource.String.button_cancelar, (c, d) => { },
                                    Resource.Drawable.question, Resource.Color.colorPrimaryDark);

                                // Returning here keeps the first-level path from committing a
                                // second time.
                                return;
                            }

                            Commit(sender, proceso, nuevoNombre);
                        },
                        Resource.String.button_cancelar, (a, b) => { },
                        Resource.Drawable.question, Resource.Color.colorPrimaryDark);
                });
            }
        }

        /// <summary>
        /// The list item itself is renamed before the handler receives it. The dialog is then
        /// closed with state loss allowed.
        /// </summary>
        public void Commit(object sender, ProcesoPDV proceso, string nuevoNombre)
        {
            proceso.nombre = nuevoNombre;
            SelectedHandler?.Invoke(sender, proceso);
            DismissAllowingStateLoss();
        }



        #region Access Public
        public static void Open(BaseActivity _context, Actividad _actividad, EventHandler<ProcesoPDV> _selectedHandler = null)
        {
            ProcessTemplateDialog dialog = new ProcessTemplateDialog(_selectedHandler)
            {
                BaseActivity = _context,
                Actividad = _actividad,
                SelectedHandler = _selectedHandler
            };

            // The dialog is shown under a fixed fragment tag.
            dialog.Show(_context.SupportFragmentManager, "_ProcessTemplateDialog");
        }
        #endregion


        #region Comparadores
        /// <summary>
        /// Treats two templates as equal when their proceso_id values match; the hash uses the same
        /// field so that Distinct groups them together.
        /// </summary>
        private class ProcessTemplateEqualityComparer : IEqualityComparer<ProcesoPDV>
        {
            public bool Equals(ProcesoPDV p1, ProcesoPDV p2)
            {
                return  p1.proceso_id == p2.proceso_id;
            }

            // If Equals() returns true for a pair of objects 
            // then GetHashCode() must return the same value for these objects.
            public int GetHashCode(ProcesoPDV obj)
            {
                return obj.proceso_id.GetHashCode();
            }
        }
        #endregion
    }
}
