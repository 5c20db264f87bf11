/*
 * Runs an Android screen that loads a survey's questions from the local database, lets the user
 * answer them, and stores the answers and any attached images offline. On start it reads its ids
 * from the saved state or the launching intent, then, posted to the main looper, loads the
 * process, the activity and the process-activity row, creating that row when absent, and shows
 * either an editable or a read-only adapter. SaveWithOutValidation writes every answer on each
 * pause until IsEnded is set. EndSurvey leads through Finalize, which validates, to
 * FinalizeWithOutValidation, which saves and marks the row complete with the current position.
 * Camera, gallery and picker requests first store their target in OutPut and FileUri, and
 * OnActivityResult, SaveImage and SetImage later attach the result to the question at Position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Interface;
using SiProven.Droid.Job;
using SiProven.Droid.Position;
using SiProven.Droid.UI;
using SiProven.Droid;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Application;
using SiProVen.Shared.Application.Expressions;
using SiProVen.Shared;
using SiProVen.Shared.Extensions;
using Java.IO;
using Java.Util;
using Location = SiProven.Droid.Position.Position;
using Scope = SiProVen.Shared.Application.Scope;
using Uri = Android.Net.Uri;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid
{

    [Activity(ScreenOrientation=ScreenOrientation.Portrait)]
    public class EncuestaTareaActivity : BaseActivity, IChoosableImage
    {

        #region Vars 
        /// <summary>
        /// Editable adapter, assigned only on the pending-task path. When the read-only adapter is
        /// shown it stays null, which is why SetImage, SetFileSender and Validate all tolerate a
        /// null adapter.
        /// </summary>
        private EncuestaAdapter Adapter;
        private Button FinalizeButton;
        /// <summary>
        /// Questions in display order. Their indices match the adapter rows, Position and the
        /// FormulaIndexs lists, so the comment question inserted at index 0 must be in place before
        /// anything indexes into the list.
        /// </summary>
        private List<Pregunta> Questions;
        /// <summary>
        /// Process-activity row that groups this survey's answers. Its proceso_actividad_id is
        /// stamped on every new answer and image, and FinalizeWithOutValidation sets its completion
        /// fields.
        /// </summary>
        private ProcesoActividad Sender;
        public int ActivityId { get; private set; }
        public int ProcesoId { get; private set; }
        /// <summary>
        /// Id of a specific process-activity row. It narrows the Sender, answer and image lookups
        /// only when IsPlantilla is true.
        /// </summary>
        public int ProcesoActividad { get; private set; }
        public bool IsPlantilla { get; private set; }
        /// <summary>
        /// Set while SaveWithOutValidation runs. A second call made meanwhile returns at once, and
        /// FinalizeWithOutValidation polls it so it does not save over a save that a pause started.
        /// </summary>
        public bool IsSaving { get; set; } = false;
        /// <summary>
        /// When true, OnPause skips saving. It is set when the survey was already sent or has just
        /// been finalized.
        /// </summary>
        public bool IsEnded { get; set; } = false;
        public bool ReadOnly { get; private set; }
        /// <summary>
        /// Passed by Open when launching this screen, so that the caller can match the Result.Ok
        /// that FinalizeWithOutValidation sets.
        /// </summary>
        public const int RequestCodeFinalize = 4232;
        /// <summary>
        /// Request codes that OnActivityResult switches on. Each picker handler launches its intent
        /// with one of them, while CameraPathRequestCode is only handled here, where a ready file
        /// path is read from the result extra.
        /// </summary>
        private const int CameraRequestCode = 230;
        private const int CameraPathRequestCode = 231;
        private const int ImagePickerRequestCode = 239;
        private const int FilePickerRequestCode = 240;
        private const int GalleryRequestCode = 251;
        /// <summary>
        /// Index into Questions of the question that receives the next image or file. At -1 (the
        /// default when neither the bundle nor the intent carries it), SetImage and SetFileSender
        /// refuse and show an alert or toast.
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// Target Uri stored by the picker handlers before launching. OnActivityResult reads it for
        /// camera and gallery results and deletes its file when the request is canceled.
        /// </summary>
        private Uri OutPut;

        /// <summary>
        /// Process row looked up by ProcesoId. Its IsObligatorio flag decides whether a comment
        /// question is added and which validation rules Finalize applies.
        /// </summary>
        private ProcesoPDV Proceso;
        private Actividad Actividad;
        #endregion

        #region Inicialization

        /// <summary>
        /// Picks the ids from the saved bundle when recreating, otherwise from the intent extras
        /// written by Open, then defers the database-backed setup to InitEncuestaView.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // An inactive user is logged out and sent to the root screen. The early return skips
            // the layout and every later step, so nothing else runs for this instance.
            if (AppPreferences.Instance.IsUserInactive)
            {

                KillUser(() =>
                {
                    NavigateToRoot();
                });
                return;
            }

            SetContentView(Resource.Layout.encuesta);



            // The bundle keys mirror the ones written in OnSaveInstanceState, so a recreated
            // screen reopens the same survey. Open never adds "ObleRo_Position", so a fresh launch
            // starts with Position -1.
            if (savedInstanceState != null)
            {
                ActivityId = savedInstanceState.GetInt("OBLERO_ACTIVITY_ID");
                ProcesoId = savedInstanceState.GetInt("OBLERO_PROCESS_ID");
                Position = savedInstanceState.GetInt("ObleRo_Position", -1);
                ReadOnly = savedInstanceState.GetBoolean(Scope.ReadOnly, false);
                IsPlantilla = savedInstanceState.GetBoolean("_IsPlantilla", false);
                ProcesoActividad = savedInstanceState.GetInt("_ProcesoActividad");
            }
            else
            {
                ActivityId = Intent.GetIntExtra("OBLERO_ACTIVITY_ID", 0);
                ProcesoId = Intent.GetIntExtra("OBLERO_PROCESS_ID", 0);
                Position = Intent.GetIntExtra("ObleRo_Position", -1);
                ReadOnly = Intent.GetBooleanExtra(Scope.ReadOnly, false);
                IsPlantilla = Intent.GetBooleanExtra("_IsPlantilla", false);
                ProcesoActividad = Intent.GetIntExtra("_ProcesoActividad", 0);
            }

            // Posting to the main looper runs the async setup after OnCreate has returned, on the
            // UI thread, which the view lookups and adapter calls in InitEncuestaView need.
            new Handler(Looper.MainLooper).Post(() => {
                InitEncuestaView();
            });
        }


        /// <summary>
        /// Async void, so callers cannot await it and an exception after an await is not returned
        /// to OnCreate. It sets up the list views, loads the entities, makes sure a
        /// process-activity row exists, loads the questions through InitEncuesta and then picks the
        /// editable or read-only presentation.
        /// </summary>
        private async void InitEncuestaView()
        {

            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);
            Recycler.AddItemDecoration(new VerticalSpaceItemDecoration
            {
                WithTopSpace = false
            });
            ((SimpleItemAnimator)Recycler.GetItemAnimator()).SupportsChangeAnimations = false;
            // Pull-to-refresh is turned off. The refresher is initialised only because the base
            // layout setup expects it.
            Refresher.Enabled = false;
            FinalizeButton = FindViewById<Button>(Resource.Id.encuesta_btn_finalizar);
            FinalizeButton.Text = GetString(Resource.String.btn_finish).ToUpper();
            Cls_Utils.Visible(FindViewById(Resource.Id.encuesta_views)); // tabs
            Cls_Utils.Gone(FindViewById(Resource.Id.mdlist_floating_menu));
            RootLayout.SetBackgroundResource(Android.Resource.Color.White);

            // retrieve db entities

            Proceso = await Repository.Instance.Connection.FindAsync<ProcesoPDV>(p => p.proceso_id == ProcesoId);
            Actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == ActivityId);

            // Templates can have several process-activity rows for the same activity and process,
            // so the lookup adds the ProcesoActividad id. Otherwise the first row matching the
            // activity and process is used.
            if (IsPlantilla)
            {
                Sender = await Repository.Instance.Connection.FindAsync<ProcesoActividad>(a => a.actividad_id == ActivityId && a.proceso_id == ProcesoId && a.proceso_actividad_id == ProcesoActividad);
            }
            else
            {
                Sender = await Repository.Instance.Connection.FindAsync<ProcesoActividad>(a => a.actividad_id == ActivityId && a.proceso_id == ProcesoId);
            }

            // For templates, the title is the template name if one is set, otherwise the process
            // name; a template with no saved row yet (Sender null) shows the process name.
            BackToolbar(IsPlantilla ? string.IsNullOrEmpty(Sender?.nombre_plantila) ? Proceso.nombre : Sender.nombre_plantila : Proceso.nombre);
            // The progress view stays up until Show(Content) or Empty replaces it at the end of
            // this method.
            Show(Component.View.Progress);

            // open New Process-Activity
            var position = SiProVen.Position;
            // With no row yet, a new incomplete one is inserted with the current position's date
            // as its start. It becomes Sender only when the insert reports one affected row, so
            // answers can later reference its generated id offline.
            if (Sender == null)
            {
                var newSender = new ProcesoActividad
                {
                    proceso_id = ProcesoId,
                    actividad_id = ActivityId,
                    fecha_inicio = position.Date.ToStandardFormat(),
                    is_complete = 0
                };
                // try save to complete offline
                if (await Repository.Instance.Connection.InsertAsync(newSender) == 1) {
                    Sender = newSender;
                }
            
            } else
            {
                // An existing start date is kept; only an empty one is filled. The row is updated
                // either way.
                if (string.IsNullOrEmpty(Sender.fecha_inicio))
                {
                    Sender.fecha_inicio = position.Date.ToStandardFormat();
                }
                await Repository.Instance.Connection.UpdateAsync(Sender);
            }

            // init questions
            Questions = await InitEncuesta(ActivityId, ProcesoId, ProcesoActividad, IsPlantilla, true, ReadOnly);


            if (Questions != null && Questions.Count > 0)
            {
                // Only questions with dependencies get a parsed Expression built from their
                // formula text; the others keep whatever Expression they had.
                Questions.ForEach(q =>
                {
                    if (q.HasDependencies)
                    {
                        q.Expression = new Expression(q.formula);
                    }
                });

                // Tarea revisada, ó supervisor viendo tareas
                if (Actividad.Autorizada == Actividad.Status.Reportada || (Cls_Login.IsSupervisor && Actividad.IsTarea))
                {
                    SetReadOnlyAdapter();
                }
                else if (!Sender.IsComplete) // Tarea Pendiente
                {
                    // Mandatory processes get a free-text comment question at the top. It has no
                    // pregunta_id, so the formula lookups below never match it, but it shifts
                    // every other question's index by one.
                    if (Proceso.IsObligatorio)
                    {
                        Questions.Insert(0, new Pregunta
                        {
                            tipo_respuesta_id = Pregunta.Comentario,
                            nombre = GetString(Resource.String.hint_mdlst_comment)
                        });
                    }

                    // For each formula question, the ids it references are extracted, and each
                    // referenced question is marked IsInFormula and records the formula question's
                    // list index. Example: a formula at index 5 that uses ids 12 and 14 adds 5 to
                    // both of those questions' FormulaIndexs, once each.
                    var formulaQuestions = Questions.Where(q => q.TipoRespuesta == Pregunta.Type.Formula).ToList();
                    foreach (var question in formulaQuestions)
                    {

                        try
                        {
                            // A formula that fails to tokenize gets an empty id list, so it links
                            // to nothing instead of stopping the setup of the other questions.
                            question.FormulaIds = ExpressionToken.ExtractIds(question.formula);
                        }
                        catch
                        {
                            question.FormulaIds = new List<int>(); // tokens error
                        }


                        if (question.FormulaIds.Any())
                        {
                            // The index is taken from Questions after the comment insert, so it
                            // matches the adapter row that must be refreshed when a referenced
                            // answer changes.
                            var index = Questions.FindIndex(p => p.pregunta_id == question.pregunta_id);
                            if (index != -1)
                            {
                                foreach (var preg in Questions.Where(p => p.pregunta_id.HasValue && question.FormulaIds.Contains(p.pregunta_id.Value)))
                                {
                                    preg.IsInFormula = true;
                                    if (!preg.FormulaIndexs.Contains(index))
                                    {
                                        preg.FormulaIndexs.Add(index);
                                    }
                                }
                            }
                        }
                    }


                    FinalizeButton.Enabled = true;
                    Cls_Utils.Visible(FinalizeButton);
                    // The finalize handler is attached only on this editable path, so Finalize is
                    // reached only while the editable adapter is in use.
                    FinalizeButton.Click += EndSurvey;

                    // Set Events
                    Adapter = new EncuestaAdapter(this, Questions);
                    Adapter.OnImageSelected += OnImageSelected;
                    Adapter.OnImagePickerSelected += OnImagePickerSelected;
                    Adapter.OnFilePickerSelected += OnFilePickerSelected;
                    Adapter.OnGalleryImageSelected += OnGalleryImageSelected;

                    // The dependency and catalog notifications run after the adapter is attached,
                    // so it can update the rows it now shows.
                    Recycler.SetAdapter(Adapter);

                    Adapter.NotifyDependencies();
                    Adapter.NotifyCatalogDependencies();
                }
                else
                {
                    // Tarea ya enviada
                    IsEnded = true;
                    SetReadOnlyAdapter();
                }

                Show(Component.View.Content);
            }
            else
            {
                Cls_Utils.Gone(FinalizeButton);
                // With no questions, the empty view's message depends on whether the activity was
                // reported, and its action simply closes the screen.
                Empty(Actividad.Autorizada == Actividad.Status.Reportada ? Resource.String.empty_answered_survey : Resource.String.empty_survey, Resource.String.try_again, Component.Alert.Info, OnEmptyAction);
            }


            // implement interface
            OnPictureCaptured += OnImage;
            OnPictureCapturedError += OnImageError;
        }

        /// <summary>
        /// Shows the capture error text in an alert whose button does nothing beyond closing it.
        /// </summary>
        private void OnImageError(object sender, string e)
        {
            Cls_Utils.SimpleAlert(this, e, true, (a, b) =>
            {
            }, true, int.MinValue, Resource.String.ok);
        }

        /// <summary>
        /// Async void event handler that hands the captured path to SetImage, which attaches it to
        /// the question at Position.
        /// </summary>
        private async void OnImage(object sender, string path)
        {
            await SetImage(path);
        }

        /// <summary>
        /// Each picker handler stores the target Uri and file before launching, because
        /// OnActivityResult has only the request code to go on and reads them afterwards.
        /// </summary>
        private void OnGalleryImageSelected(Intent _intent, Uri _uri, File file)
        {
            OutPut = _uri;
            FileUri = file;
            Cls_Utils.StartActivityForResult(this, _intent, GalleryRequestCode, true);
        }

        private void OnImageSelected(Intent captureIntent, Uri uri, File file)
        {
            // Open Native Camera
            OutPut = uri;
            FileUri = file;
            Cls_Utils.StartActivityForResult(this, captureIntent, CameraRequestCode, true);
        }

        private void OnFilePickerSelected(Intent captureIntent, Uri uri, File file)
        {
            OutPut = uri;
            FileUri = file;
            try
            {
                // The chooser launch is wrapped in a try block, so a failure to start it becomes a
                // toast instead of an exception.
                Cls_Utils.StartActivityForResult(this, Intent.CreateChooser(captureIntent, "Escoge un archivo"), FilePickerRequestCode, true);
            }
            catch (Exception)
            {
                Cls_Utils.Toast(this, "Instala un administrador de imágenes.", ToastLength.Long);
            }
        }

        private void OnImagePickerSelected(Intent captureIntent, Uri uri, File file)
        {
            OutPut = uri;
            FileUri = file;

            try
            {
                Cls_Utils.StartActivityForResult(this, Intent.CreateChooser(captureIntent, "Escoge una imagen"), ImagePickerRequestCode, true);
            }
            catch (Exception)
            {
                Cls_Utils.Toast(this, "Instala un administrador de archivos.", ToastLength.Long);
            }
        }


        /// <summary>
        /// The body is empty and does not call the base method, so permission results delivered to
        /// this activity have no effect here.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        #endregion

        #region Event & Methods
        /// <summary>
        /// Hides the finalize button and shows the read-only adapter over the same Questions list.
        /// The Adapter field is not touched.
        /// </summary>
        public void SetReadOnlyAdapter()
        {
            Cls_Utils.Gone(FinalizeButton);
            Recycler.SetAdapter(new EncuestaAdapterOnlyRead(this, Questions));
        }

        /// <summary>
        /// The confirm dialog's cancel action does nothing. On OK, finishing is refused until the
        /// high-accuracy location setting is on, because FinalizeWithOutValidation records the
        /// current position on the row.
        /// </summary>
        public void EndSurvey(object sender, EventArgs e)
        {
            Cls_Utils.Confirm(this, Resource.String.questions, Resource.String.msg_messages, Android.Resource.String.Cancel, (a, b) =>
            {
            }, Android.Resource.String.Ok, (x, y) =>
            {
                if (!SiProVen.Current.IsHighAccuracyConfig) {
                    SiProVen.ShowSettingsAlert(this);
                    return;
                }
                Finalize(true);
            }, int.MinValue, Resource.String.ok, false);
        }

        /// <summary>
        /// Persists every question's current state without validating it. Text answers update the
        /// existing Respuesta row or insert a new one tied to Sender; gallery answers store the
        /// count of valid images and sync the image rows. Each question is wrapped in its own try
        /// block, so one failure is logged and the loop moves on to the rest.
        /// </summary>
        public async Task SaveWithOutValidation()
        {
            // Returns when nothing is loaded, or when a save is already running, for example one
            // that OnPause started without awaiting it.
            if (Questions == null || IsSaving)
            {
                return;
            }

            IsSaving = true;


            foreach (Pregunta question in Questions)
            {
                try
                {
                    Respuesta answered;
                    if (question.TipoRespuesta != Pregunta.Type.Galeria)
                    {
                        // An existing answer row is updated in place with the text and the list
                        // flag. A new row is inserted and kept in question.Sender, so the next
                        // save updates it instead of inserting a duplicate.
                        if (question.Sender != null)
                        {
                            question.Sender.resp_str = question.Respuesta;
                            question.Sender.is_list = question.IsList ? 1 : 0;
                            await Repository.Instance.Connection.UpdateAsync(question.Sender);
                        }
                        else
                        {
                            answered = Respuesta.GetForInsert(ActivityId, ProcesoId, Sender.proceso_actividad_id, question);
                            await Repository.Instance.Connection.InsertAsync(answered);
                            question.Sender = answered;
                        }
                    }
                    else
                    {

                        if (question.Sender != null)
                        {
                            // For galleries the stored answer is the image count. Example: three
                            // valid images store "3".
                            question.Sender.resp_str = question.ImagenesValidas.Count.ToString();
                            question.Sender.is_list = question.IsList ? 1 : 0;
                            await Repository.Instance.Connection.UpdateAsync(question.Sender);
                        }
                        else
                        {
                            answered = Respuesta.GetForGalleryInsert(ActivityId, ProcesoId, Sender.proceso_actividad_id, question);
                            await Repository.Instance.Connection.InsertAsync(answered);
                            question.Sender = answered;
                        }

                        // New images are inserted once and then flagged as no longer new, so a
                        // later save does not insert them again. Images marked for removal lose
                        // both their row and their file on disk.
                        foreach (Imagen _imagen in question.Imagenes)
                        {
                            if (_imagen.nueva)
                            {
                                await Repository.Instance.Connection.InsertAsync(_imagen);
                                _imagen.nueva = false;
                            }
                            else if (_imagen.se_elimina)
                            {
                                await Repository.Instance.Connection.DeleteAsync(_imagen);
                                FileHelper.Delete(_imagen.imagen_ruta);
                            }
                        }
                    }

                    // The question row itself is updated as well, keeping its own fields in step
                    // with the answer that was just written.
                    await Repository.Instance.Connection.UpdateAsync(question);
                }
                catch (System.Exception ex)
                {
                    System.Console.Write(ex.Message);
                }
            }

            // Reset after the loop; the per-question catch blocks keep exceptions from skipping
            // this line.
            IsSaving = false;
        }

        /// <summary>
        /// Runs only after the location permission check passes. It saves the answers, then marks
        /// Sender complete with the end date, coordinates and indicator of the current position.
        /// The return inside the try block still runs the finally block, so the loader is hidden on
        /// every path.
        /// </summary>
        public void FinalizeWithOutValidation()
        {
            AppPermissions.CheckLocationPermission(this, async () =>
            {
                ShowLoader(Resource.String.msg_survey_saving, false);
                try
                {
                    // The answers are written before the completion update below, after any save
                    // that a pause started has ended.
                    while (IsSaving) await Task.Delay(50);
                    await SaveWithOutValidation();
                    if (Sender != null)
                    {
                        var currentPosition = SiProVen.Position;
                        Sender.is_complete = 1;
                        Sender.fecha_fin = currentPosition.Date.ToStandardFormat();
                        Sender.latitude = currentPosition.Location.Latitude;
                        Sender.longitude = currentPosition.Location.Longitude;
                        Sender.indicator = (int)currentPosition.Indicator;

                        // Success requires exactly one updated row. Only then is the survey ended,
                        // an end-of-survey monitor tick sent, and a dialog shown whose OK sets
                        // Result.Ok and leaves the screen.
                        if (await Repository.Instance.Connection.UpdateAsync(Sender) == 1)
                        {
                            IsEnded = true;
                            MonitorJob.Tick(this, Monitor.Type.FinEncuesta, currentPosition, false);
                            Cls_Utils.SimpleAlert(this, GetString(Resource.String.title_survey_finished), GetString(Resource.String.msg_survey_finished), false, (a, b) =>
                            {
                                SetResult(Result.Ok);
                                OnBackPressed();
                            }, false, int.MinValue, Resource.String.ok);
                            return;
                        }

                        // Also reached when the update reports no changed row; the answers saved
                        // just before remain stored.
                        Cls_Utils.Toast(this, Resource.String.msg_survey_not_saved, ToastLength.Long);
                    }
                }
                catch
                {
                    Cls_Utils.Toast(this, Resource.String.msg_survey_not_saved, ToastLength.Long);
                }
                finally
                {
                    HideLoader();
                }
            }, null);
        }

        /// <summary>
        /// Validates once, then decides. A mandatory process finishes only when every check passes.
        /// A non-mandatory one that fails validation shows the invalid-answers message if anything
        /// was answered and the incomplete message if nothing was. An empty list only shows a
        /// toast, and an unloaded one does nothing.
        /// </summary>
        public void Finalize(bool leaving)
        {
            if (Questions == null)
            {
                return;
            }

            if (Questions.Count > 0)
            {
                // Validate also marks each question's error state, and when leaving with errors it
                // refreshes the adapter so those errors become visible.
                bool valid = Validate(Questions, Adapter, leaving, Proceso.IsObligatorio);
                if (Proceso.IsObligatorio)
                {
                    if (!valid)
                    {
                        Cls_Utils.Toast(this, Resource.String.msg_survey_incomplete, ToastLength.Long);
                        return;
                    }
                    FinalizeWithOutValidation();
                    return;
                }

                bool hasAnsweredQuestions = ProcesoTareaActivity.HasAnsweredQuestions(Questions);
                if (hasAnsweredQuestions && !valid)
                {
                    Cls_Utils.Toast(this, Resource.String.msg_survey_invalid_answers, ToastLength.Long);
                    return;
                }
                if (!hasAnsweredQuestions && !valid)
                {
                    Cls_Utils.Toast(this, Resource.String.msg_survey_incomplete, ToastLength.Long);
                    return;
                }
                FinalizeWithOutValidation();
            }
            else
            {
                Cls_Utils.Toast(this, Resource.String.empty_survey, ToastLength.Long);
            }
        }

        /// <summary>
        /// Action of the empty-survey view; it just goes back.
        /// </summary>
        private void OnEmptyAction(object sender, EventArgs e)
        {
            OnBackPressed();
        }


        #endregion

        #region Static Members

        /// <summary>
        /// Loads the active questions of a process in their configured order and fills each with
        /// its options, saved answer and images. The activity's point of sale supplies a reference
        /// id that filters catalog options. Each question has its own try block, so a failure
        /// leaves that question partly filled but still in the returned list.
        /// </summary>
        public async static Task<List<Pregunta>> InitEncuesta(int activity_id, int proceso_id, int proceso_actividad, bool is_plantilla, bool enableAll, bool readOnly = false, bool sync = false)
        {
            List<Pregunta> questions = await Repository.Instance.Connection.Table<Pregunta>()
                                    .Where(v => v.proceso_id == proceso_id && v.status == 1)
                                    .OrderBy(v => v.orden).ToListAsync();


            string referencia_id = null;

            // With no activity or no point of sale, referencia_id stays null, and the catalog
            // filter below then accepts only options whose own referencia_id is null.
            Actividad actividad = await Repository.Instance.Connection.FindAsync<Actividad>(a => a.actividad_id == activity_id);
            if (actividad != null)
            {
                PuntoVenta pdv = await Repository.Instance.Connection.FindAsync<PuntoVenta>(p => p.punto_venta_id == actividad.punto_venta_id);
                if (pdv != null)
                {
                    referencia_id = pdv.referencia_id;
                }
            }

            foreach (Pregunta q in questions)
            {
                try
                {
                    if (enableAll)
                    {
                        q.Enabled = true;
                    }

                    // Questions with their own options load them by pregunta_id. Editable catalog
                    // questions load only top-level options (padre_id null) that are unrestricted
                    // or match the point of sale's reference.
                    if (q.HasOptions)
                    {
                        q.Opciones = await Repository.Instance.Connection.Table<Opcion>()
                                        .Where(v => v.pregunta_id == q.pregunta_id && v.status == 1)
                                        .OrderBy(v => v.orden).ToListAsync();
                    }
                    else if (q.IsCatalogo && !readOnly) // no edicion; on edicion add each child seperated to its parent(catalog_id)
                    {
                        q.Opciones = await Repository.Instance.Connection.Table<Opcion>()
                                        .Where(v => v.catalogo_id == q.catalogo_id && v.padre_id == null &&
                                                v.status == 1 &&
                                                (v.referencia_id == null || (referencia_id != null && v.referencia_id == referencia_id)))
                                        .OrderBy(v => v.orden).ToListAsync();
                    }

                    // Add respuesta
                    if (!is_plantilla)
                    {
                        q.Sender = await Repository.Instance.Connection.FindAsync<Respuesta>(r => r.pregunta_id == q.pregunta_id && r.proceso_id == proceso_id && r.actividad_id == activity_id);
                    }
                    else
                    {
                        q.Sender = await Repository.Instance.Connection.FindAsync<Respuesta>(r => r.pregunta_id == q.pregunta_id && r.proceso_id == proceso_id && r.actividad_id == activity_id && r.proceso_actividad == proceso_actividad);
                    }

                    if (q.Sender != null)
                    {
                        q.Respuesta = q.Sender.resp_str;
                        // An answer saved from a list sets the question's is_list to 1; a false
                        // flag leaves is_list as loaded.
                        if (q.Sender.IsFromList)
                        {
                            q.is_list = 1;
                        }
                    }

                    // Gallery questions load their stored image rows, using the same template
                    // narrowing as the answer lookup.
                    if (q.TipoRespuesta == Pregunta.Type.Galeria)
                    {
                        if (!is_plantilla)
                        {
                            q.Imagenes = await Repository.Instance.Connection.Table<Imagen>()
                                .Where(i => i.pregunta_id == q.pregunta_id && i.proceso_id == proceso_id && i.actividad_id == activity_id)
                                .ToListAsync();
                        }
                        else
                        {
                            q.Imagenes = await Repository.Instance.Connection.Table<Imagen>()
                                .Where(i => i.pregunta_id == q.pregunta_id && i.proceso_id == proceso_id && i.actividad_id == activity_id && i.proceso_actividad == proceso_actividad)
                                .ToListAsync();
                        }
                    }



                    // Because && binds tighter than ||, this reads (IsCatalogo && readOnly) ||
                    // sync, so with sync set it runs for every question. When the current answer
                    // yields ids, Opciones is replaced by exactly those options, with no status
                    // filter and no ordering.
                    if (q.IsCatalogo && readOnly || sync)
                    {
                        var ids = EncuestaAdapter.GetCurrentOptions(q);
                        if (ids.Any())
                        {
                            q.Opciones = await Repository.Instance.Connection.Table<Opcion>()
                                        .Where(o => ids.Contains((int)o.opcion_id))
                                        .ToListAsync();

                        }
                    }
                }
                catch (System.Exception ex)
                {
                    System.Console.Write(ex.Message);
                }
            }

            return questions;
        }

        /// <summary>
        /// Validate In Survey Activity
        /// </summary>
        /// <returns><c>true</c>, if was validated, <c>false</c> otherwise.</returns>
        /// <param name="preguntas">Questions.</param>
        /// <param name="adapter">Adapter to refresh when leaving with errors.</param>
        /// <param name="leaving">Whether the survey is being finished.</param>
        /// <param name="isObligatorio">Whether the process is mandatory.</param>
        public static bool Validate(List<Pregunta> preguntas, EncuestaAdapter adapter, bool leaving, bool isObligatorio)
        {
            bool valid = true;
            var hasAnsweredQuestions = ProcesoTareaActivity.HasAnsweredQuestions(preguntas);

            foreach (Pregunta question in preguntas)
            {
                // The answer text returned by GetAnswer drives the emptiness checks, while the
                // numeric and multi-selection checks parse question.Respuesta.
                var answer = question.GetAnswer();


                if (question.Enabled) // Solo las Formulas en Juego
                {
                    if (question.IsValidable && question.TipoRespuesta != Pregunta.Type.Galeria)
                    {
                        if (isObligatorio) // Procesos Obligatorios Todas las entradas son vacias
                        {
                            // Both halves differ only in leaving, so an empty answer on a
                            // mandatory question always fails here, whether or not the user is
                            // leaving.
                            if (string.IsNullOrEmpty(answer) && !leaving && question.IsObligatorio || string.IsNullOrEmpty(answer) && leaving && question.IsObligatorio)
                            {
                                valid = false;
                                question.Error(true, SiProVen.Current.GetString(Resource.String.questions_empty));
                            }
                            else
                            {
                                question.Error(false, -1);
                            }
                        }
                        else // Procesos no obligatorios
                        {
                            // In a non-mandatory process an empty mandatory question fails only
                            // when leaving or once any question has an answer. An untouched survey
                            // therefore shows no errors until it is finished.
                            if (leaving || (!leaving && hasAnsweredQuestions))
                            {
                                if (string.IsNullOrEmpty(answer) && question.IsObligatorio)
                                {
                                    valid = false;
                                    question.Error(true, SiProVen.Current.GetString(Resource.String.questions_empty));
                                }
                                else
                                {
                                    question.Error(false, -1);
                                }
                            }
                        }
                    }
                    else { // Campo vacio no importa, se guarda
                        // Non-validable questions have their error cleared here; galleries are
                        // checked separately below.
                        question.Error(false, -1);
                    }


                    if (question.TipoRespuesta == Pregunta.Type.Numerico) // Validar Entradas Numericas
                    {
                        if (!question.IsList)
                        {
                            if (question.rango_al.HasValue && question.rango_del.HasValue)
                            {

                                // The range bounds are parsed to int and the answer to a nullable
                                // double, so a decimal answer is compared against whole-number
                                // bounds.
                                double? _value = Cls_Utilities.ParseTo<double?>(question.Respuesta);
                                int _minValue = Cls_Utilities.ParseTo<int>(question.rango_del);
                                int _maxValue = Cls_Utilities.ParseTo<int>(question.rango_al);

                                // Comparisons against a null double are false, so an unparseable
                                // answer is caught by !HasValue. Example: with a range of 1 to 10,
                                // "12" and "" both count as out of range, while "10" passes.
                                bool isOutOfRange = _value < _minValue || _value > _maxValue || !_value.HasValue;
                                if (isObligatorio) // Procesos Obligatorios
                                {
                                    // In a mandatory process a mandatory question fails when out
                                    // of range or empty, with the empty message taking priority.
                                    // An optional question fails only when leaving with a
                                    // non-empty out-of-range value. Example: range 1 to 10,
                                    // optional question, "15" when leaving, gives the range error.
                                    if ((isOutOfRange || string.IsNullOrEmpty(answer)) && question.IsObligatorio || isOutOfRange && leaving && !string.IsNullOrEmpty(answer))
                                    {
                                        valid = false;
                                        question.Error(true, SiProVen.Current.GetString(string.IsNullOrEmpty(answer) && question.IsObligatorio ? Resource.String.questions_empty : Resource.String.qst_if_rule_rango_not_verify));
                                    }
                                    else
                                    {
                                        question.Error(false, -1);
                                    }
                                }
                                else // Procesos NO Obligatorios
                                {
                                    // In this branch isObligatorio is false, so an out-of-range
                                    // value fails only when leaving, and then only for a mandatory
                                    // question or a non-empty answer.
                                    if ((isOutOfRange && isObligatorio && string.IsNullOrEmpty(answer)) ||
                                        (isOutOfRange && !isObligatorio && leaving && question.IsObligatorio) ||
                                        (isOutOfRange && !isObligatorio && leaving && !string.IsNullOrEmpty(answer) && !question.IsObligatorio) ||
                                        (isOutOfRange && isObligatorio && (leaving || (!leaving && hasAnsweredQuestions))))
                                    {
                                        valid = false;
                                        question.Error(true, SiProVen.Current.GetString(Resource.String.questions_empty));

                                    }
                                    else
                                    {
                                        question.Error(false, -1);
                                    }
                                }
                            }
                        }
                    }
                    else if (question.TipoRespuesta == Pregunta.Type.ListaDesplegable || question.TipoRespuesta == Pregunta.Type.Catalogo || question.TipoRespuesta == Pregunta.Type.ListaDesplegablePredictiva)
                    {
                        // Only multi-select list and catalog questions with at least one bound are
                        // counted. A one-sided bound checks just that side: min 2 with nothing
                        // above it rejects a single selection.
                        if (question.IsMultiple && (question.rango_al.HasValue || question.rango_del.HasValue))
                        {
                            var rangeMin = Cls_Utilities.ParseTo<int?>(question.rango_del);
                            var rangeMax = Cls_Utilities.ParseTo<int?>(question.rango_al);

                            // If current selection
                            List<int> opciones = null;
                            try
                            {
                                // The answer is a comma-separated id list, so "3,5,8" gives three
                                // selections. Any entry that fails to parse, and a null answer,
                                // both give an empty list, which counts as nothing selected.
                                opciones = question.Respuesta.Split(',').Select(x => int.Parse(x)).ToList();
                            }
                            catch {
                                opciones = new List<int>();
                            }

                            // When either flag holds, a mandatory question must meet its bounds
                            // and have at least one selection, and an optional one is cleared. The
                            // else branch runs only when not leaving a non-mandatory process, so
                            // there it checks only once something has been answered.
                            if (isObligatorio || leaving) // Procesos Obligatorios
                            {
                                if (question.IsObligatorio)
                                {
                                    if (rangeMin != null && rangeMax == null && opciones.Count < rangeMin.Value)
                                    {
                                        valid = false;
                                        question.Error(true, Cls_Utils.ToAppString(Resource.String.qst_error_multi_selection_up, rangeMin.Value));
                                    }
                                    else if (rangeMin == null && rangeMax != null && opciones.Count > rangeMax.Value)
                                    {
                                        valid = false;
                                        question.Error(true, Cls_Utils.ToAppString(Resource.String.qst_error_multi_selection_down, rangeMax.Value));
                                    }
                                    else if (rangeMin != null && rangeMax != null && !opciones.Count.IsBetween(rangeMin.Value, rangeMax.Value, true))
                                    {
                                        valid = false;
                                        question.Error(true, Cls_Utils.ToAppString(Resource.String.qst_error_multi_selection_rango, rangeMin.Value, rangeMax.Value));
                                    }
                                    else if (!opciones.Any())
                                    {
                                        valid = false;
                                        question.Error(true, SiProVen.Current.GetString(Resource.String.check_item_for_continue));
                                    }
                                    else
                                    {
                                        question.Error(false, -1);
                                    }
                                }
                                else
                                {
                                    question.Error(false, -1);
                                }
                            }
                            else // Procesos NO Obligatorios
                            {
                                if (leaving || (!leaving && hasAnsweredQuestions))
                                {
                                    if (!opciones.Any() && question.IsObligatorio)
                                    {
                                        valid = false;
                                        question.Error(true, SiProVen.Current.GetString(Resource.String.questions_empty));

                                    }
                                    else
                                    {
                                        question.Error(false, -1);
                                    }
                                }
                            }
                        }
                    }
                    else if (question.TipoRespuesta == Pregunta.Type.Galeria)
                    {
                        // Bounds of 0, which is also what ParseTo returns when a bound is missing,
                        // disable that side. Example: min 2, one valid image, mandatory question,
                        // leaving, gives the missing-images error.
                        var minRange = Cls_Utilities.ParseTo<int>(question.rango_del);
                        var maxRange = Cls_Utilities.ParseTo<int>(question.rango_al);

                        if (question.ImagenesValidas.Count < minRange && minRange != 0 && question.IsObligatorio && isObligatorio || (question.ImagenesValidas.Count < minRange && minRange != 0 && question.IsObligatorio && leaving))
                        { // Faltan imagenes
                            valid = false;
                            question.Error(true, Cls_Utils.ToAppString(Resource.String.error_missing_images, minRange));
                        }
                        else if ((question.ImagenesValidas.Count > maxRange && maxRange != 0 && question.IsObligatorio) && isObligatorio || (question.ImagenesValidas.Count > maxRange && maxRange != 0 && question.IsObligatorio && leaving))
                        { // Excede imagenes
                            valid = false;
                            question.Error(true, Cls_Utils.ToAppString(Resource.String.error_images_exceded, maxRange));
                        }
                        else
                        {
                            question.Error(false, -1);
                        }
                    }
                }
                else
                {
                    question.Error(false, -1);
                }
            }

            // Errors were recorded on the question objects, so the adapter is refreshed only when
            // finishing fails, to draw them. A null adapter is skipped.
            if (leaving && !valid)
            {
                adapter?.NotifyDataSetChanged();
            }

            return valid;
        }

        /// <summary>
        /// Builds the intent with the keys OnCreate reads; the integer template flag becomes true
        /// only when it equals 1. The screen is started for a result with RequestCodeFinalize.
        /// </summary>
        public static void Open(Activity context, int _actividad_id, int _proceso_id, int _proceso_actividad, int _is_plantilla, bool _readOnly)
        {

            Intent intent = new Intent(context, typeof(EncuestaTareaActivity))
            .PutExtra("OBLERO_ACTIVITY_ID", _actividad_id)
            .PutExtra("_ProcesoActividad", _proceso_actividad)
            .PutExtra("_IsPlantilla", _is_plantilla == 1)
            .PutExtra(Scope.ReadOnly, _readOnly)
            .PutExtra("OBLERO_PROCESS_ID", _proceso_id);
            Cls_Utils.StartActivityForResult(context, intent, RequestCodeFinalize, true);
        }

        #endregion

        #region LifeCycle
        /// <summary>
        /// Writes the same keys OnCreate reads back, so a recreated screen reloads the same survey
        /// and keeps the selected question index.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("OBLERO_ACTIVITY_ID", ActivityId);
            outState.PutInt("OBLERO_PROCESS_ID", ProcesoId);
            outState.PutInt("ObleRo_Position", Position);
            outState.PutBoolean(Scope.ReadOnly, ReadOnly);
            outState.PutBoolean("_IsPlantilla", IsPlantilla);
            outState.PutInt("_ProcesoActividad", ProcesoActividad);
        }

        /// <summary>
        /// The save is started but not awaited, so the pause goes ahead while it runs. IsSaving
        /// lets a later finalize wait for it.
        /// </summary>
        protected override void OnPause()
        {
            if (!IsEnded)
            {
                SaveWithOutValidation();
            }
            base.OnPause();
        }

        /// <summary>
        /// Async void, so the awaited SetImage call is not returned to the system. Canceled
        /// requests delete the prepared output file. Successful results are routed by request code:
        /// camera and gallery decode from OutPut, the pickers resolve a path from the returned
        /// content Uri, and the path request hands its extra directly to SetImage.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Canceled)
            {
                if (OutPut != null)
                {
                    FileHelper.Delete(OutPut.Path);
                }
            }
            else if (resultCode == Result.Ok)
            {
                if (requestCode == CameraRequestCode)
                {
                    if (OutPut != null)
                    {
                        ShowLoader(Resource.String.msg_processing_image, false);
                        // The final true is passed for camera and gallery, where OutPut already
                        // names the prepared target file; picked content is passed with false.
                        new BitmapWorkerTask(this, OutPut, FileUri, true).Execute();
                    }
                    else
                    {
                        Cls_Utils.Toast(this, Resource.String.error_image_not_found, ToastLength.Long);
                    }
                }
                else if (requestCode == ImagePickerRequestCode)
                {
                    Uri imageUri = data.Data;
                    // FileUri is replaced by a file at the resolved path of the picked content
                    // before that content is processed.
                    FileUri = new File(FileUtils.GetPath(this, imageUri));
                    if (imageUri != null)
                    {
                        ShowLoader(Resource.String.msg_processing_image, false);
                        new BitmapWorkerTask(this, imageUri, FileUri, false).Execute();
                    }
                    else
                    {
                        Cls_Utils.Toast(this, Resource.String.error_image_not_found, ToastLength.Long);
                    }
                }
                else if (requestCode == FilePickerRequestCode)
                {
                    Uri fileUri = data.Data;
                    FileUri = new File(FileUtils.GetPath(this, fileUri));
                    if (fileUri != null)
                    {
                        var mimeType = ContentResolver.GetType(fileUri);
                        // Any MIME type containing "image" goes through bitmap processing; other
                        // files are stored as a file answer on the current question.
                        if (mimeType != null && mimeType.IndexOf("image") >= 0)
                        {
                            ShowLoader(Resource.String.msg_processing_image, false);
                            new BitmapWorkerTask(this, fileUri, FileUri, false).Execute();
                        }
                        else
                        {
                            SetFileSender(fileUri);
                        }
                    }
                    else
                    {
                        Cls_Utils.Toast(this, Resource.String.error_image_not_found, ToastLength.Long);
                    }
                }
                else if (requestCode == CameraPathRequestCode)
                {
                    await SetImage(data.GetStringExtra("ObleRo_Path"));
                }
                else if (requestCode == GalleryRequestCode)
                {
                    if (OutPut != null)
                    {
                        ShowLoader(Resource.String.msg_processing_image, false);
                        new BitmapWorkerTask(this, OutPut, FileUri, true).Execute();
                    }
                    else
                    {
                        Cls_Utils.Toast(this, Resource.String.error_image_not_found, ToastLength.Long);
                    }
                }
            }
        }

        /// <summary>
        /// With saveImage set, the bitmap is re-encoded as JPEG at quality 55 over the file at
        /// FileUri, after truncating it. Otherwise the original content's path is used as it is.
        /// Either way the resulting path goes to SetImage, and the loader is hidden at the end.
        /// </summary>
        public async void SaveImage(Android.Graphics.Bitmap bitmap, Uri uri, bool saveImage)
        {
            bool compressed = false;
            if (bitmap != null)
            {
                string finalPath = FileUri.AbsolutePath;

                if (saveImage)
                {
                    System.IO.FileStream outputStream = null;
                    try
                    {
                        System.IO.File.WriteAllText(finalPath, string.Empty);
                        outputStream = System.IO.File.OpenWrite(finalPath);
                        // compressed stays false when writing fails, because the catch block
                        // swallows the exception; SetImage then gets an empty path and shows its
                        // empty-path alert.
                        compressed = bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 55, outputStream);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The stream is null when opening failed, so the close has its own try
                        // block to keep that failure from escaping the finally block.
                        try
                        {
                            outputStream.Close();
                        }
                        catch
                        {
                        }
                    }

                    await SetImage(compressed && !string.IsNullOrEmpty(finalPath) ? finalPath : string.Empty);
                }
                else
                {
                    finalPath = FileUtils.GetPath(this, uri);
                    await SetImage(finalPath);
                }
            }
            else
            {
                Cls_Utils.SimpleAlert(this, "El procesamiento de la imagen no fue correcto, intenta de nuevo", false, null, false, int.MinValue, Resource.String.ok);
            }

            HideLoader();
        }

        #region Pictures

        /// <summary>
        /// Stores a non-image file's resolved path as the answer of the question at Position and
        /// clears its error. It requires both a Uri and a selected question; otherwise a
        /// cannot-open toast is shown. The loader is hidden on both paths.
        /// </summary>
        private void SetFileSender(Uri fileUri)
        {
            if (fileUri != null && Position != -1)
            {
                Pregunta question = Questions[Position];
                var filePath = FileUtils.GetPath(this, fileUri);

                question.SetAnswer(filePath);
                question.Error(false, -1);
                if (Adapter != null)
                {
                    // Refreshes the rows from Position onward, so rows after the changed one are
                    // redrawn as well.
                    Adapter.NotifyItemRangeChanged(Position, Questions.Count);
                }
            }
            else
            {
                Cls_Utils.Toast(this, Resource.String.cannot_open_file, ToastLength.Long);
            }
            HideLoader();
        }

        /// <summary>
        /// The location is fetched first, even when the path turns out to be empty. Gallery
        /// questions get a new image row marked as new, which the next SaveWithOutValidation
        /// inserts. Other questions have their earlier file deleted before the answer is replaced
        /// with the new path and position.
        /// </summary>
        public async Task SetImage(string finalPath)
        {
            // Get Position Request
            var position = await Cls_Utils.GetLocationAsync(this);

            if (!string.IsNullOrEmpty(finalPath) && Position != -1)
            {
                Pregunta question = Questions[Position];

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(finalPath);


                if (question.TipoRespuesta == Pregunta.Type.Galeria)
                {
                    // The image row copies the ids of this survey and Sender's process-activity id
                    // and template name, so it is stored with the right row when saved. Sender
                    // must therefore be loaded before any image arrives.
                    question.Imagenes.Add(new Imagen
                    {
                        imagen_ruta = finalPath,
                        imagen_tamano = fileInfo.Length,
                        pregunta_id = question.pregunta_id,
                        fecha = position.Date.ToStandardFormat(),
                        latitude = position.Location.Latitude,
                        longitude = position.Location.Longitude,
                        nueva = true,
                        user_id = Cls_Login.UserId,
                        actividad_id = ActivityId,
                        proceso_actividad = Sender.proceso_actividad_id.Value,
                        proceso_actividad_nombre = Sender.nombre_plantila,
                        proceso_id = ProcesoId
                    });
                }
                else
                {
                    // The previous answer is a file path, so its file is deleted before the answer
                    // is overwritten, leaving one file per question on disk.
                    if (!string.IsNullOrEmpty(question.Respuesta))
                    {
                        FileHelper.Delete(question.Respuesta);
                    }
                    question.SetAnswerPhoto(finalPath, position);
                    question.Error(false, -1);
                }

                if (Adapter != null)
                {
                    Adapter.NotifyItemRangeChanged(Position, Questions.Count);
                }
            }
            else
            {
                Cls_Utils.SimpleAlert(this, "La ruta final de la imagen esta vacía, intenta de nuevo", false, null, false, int.MinValue, Resource.String.ok);
            }
            HideLoader();
        }


        #endregion

        #endregion
    }
}
