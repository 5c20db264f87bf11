/*
 * Displays a survey as a RecyclerView: each Pregunta in Items becomes one row, and its answer type
 * picks the holder and layout; OnBindViewHolder fills the row from the stored answer and attaches
 * click handlers once per holder. Dialogs, pickers, the barcode scanner and downloads write
 * answers straight back into the shared Pregunta objects, and the change then spreads.
 * ResolveDependencies enables or disables the questions named by the changed question's expression
 * tokens. ResolveCatalogDependencies reloads child catalog options from the local database
 * recursively, and OnExpressionItemChanged refreshes formula rows. The hosting
 * EncuestaTareaActivity supplies ActivityId. Before a picker opens, the adapter stores the row
 * index in the activity's Position and hands the picker one of its public events, so the activity
 * can route the result back.
 */
using Android.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using SiProven.Droid.Events;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Helper;
using SiProven.Droid.Holder;
using SiProVen.Shared.Application;
using SiProVen.Shared.Application.Expressions;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Android.Views.View;
using ZXing.Mobile;
using SiProven.Droid.Database;
using SiProven.Droid.PopUp;
using SiProven.Droid.UI;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// RecyclerView adapter over a list of questions, with one view type per answer type. The click
    /// handlers it wires read the current row through AdapterPosition when they fire, because each
    /// handler is attached only once per recycled holder.
    /// </summary>
    public class EncuestaAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Taken from the hosting activity at construction. Every holder receives it, and
        /// ResolveCatalogDependencies uses it to find the Actividad whose point of sale filters
        /// catalog options.
        /// </summary>
        private int ActivityId { get; set; }
        /// <summary>
        /// The caller's own list. The adapter mutates these objects in place, changing answers,
        /// Opciones and Enabled, and indexes into it by adapter position everywhere.
        /// </summary>
        private readonly List<Pregunta> Items;
        /// <summary>
        /// Used to inflate layouts, build dialogs, show toasts and open pickers. Several handlers
        /// also cast it to EncuestaTareaActivity.
        /// </summary>
        protected Base.BaseActivity Context;

        public EncuestaAdapter(Base.BaseActivity context, List<Pregunta> items)
        {
            Context = context;
            Items = items;
            // The context must be an EncuestaTareaActivity. Any other BaseActivity makes the `as`
            // cast yield null, and reading ActivityId then throws.
            ActivityId = (context as EncuestaTareaActivity).ActivityId;
        }

        /// <summary>
        /// A null list reports zero rows instead of throwing.
        /// </summary>
        public override int ItemCount => Items == null ? 0 : Items.Count;


        /// <summary>
        /// The view type is the numeric value of the answer type, so OnCreateViewHolder casts it
        /// back. Types that share a holder class still get separate view types and are not recycled
        /// into each other.
        /// </summary>
        public override int GetItemViewType(int position) => (int)Items[position].TipoRespuesta;

        /// <summary>
        /// attachToRoot is false because RecyclerView attaches the returned view itself.
        /// </summary>
        public View GetInflatedView(int res, ViewGroup parent) => LayoutInflater.From(Context).Inflate(res, parent, false);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Any value not listed here falls through to return null, and OnBindViewHolder returns
            // early for a null holder.
            switch ((Pregunta.Type)viewType)
            {
                case Pregunta.Type.Alfanumerico:
                    {
                        // Free-text rows get a listener with no change callback, so typing here
                        // never triggers a formula refresh.
                        return new AlphaNumericHolder(GetInflatedView(Resource.Layout.recycler_alfanumerico, parent), ActivityId, new SiProVenTextListener(false, null));
                    }
                case Pregunta.Type.Numerico:
                    {
                        // Numeric rows hand OnExpressionItemChanged to their text listener, so
                        // edits can refresh the rows that display formulas.
                        return new NumericHolder(GetInflatedView(Resource.Layout.recycler_item_numerico, parent), ActivityId, new SiProVenTextListener(true, OnExpressionItemChanged));
                    }
                case Pregunta.Type.SiNo:
                    {
                        // The Yes/No holder reports toggles through OnSinoValueChanged, which
                        // stores "1" or "0" and propagates the change.
                        return new SiNoHolder(GetInflatedView(Resource.Layout.recycler_item_sino, parent), ActivityId, OnSinoValueChanged);
                    }
                // All three list types share one holder class and layout. OnBindViewHolder tells
                // them apart by TipoRespuesta and wires a different dialog for each.
                case Pregunta.Type.ListaDesplegable:
                case Pregunta.Type.ListaDesplegablePredictiva:
                case Pregunta.Type.Catalogo:
                    {
                        return new ListOptionHolder(GetInflatedView(Resource.Layout.recycler_lista_opciones, parent), ActivityId);
                    }
                case Pregunta.Type.Foto:
                    {
                        // Photo and signature rows use the same layout and the same three
                        // callbacks. OnPhotoClick then decides between the camera and the
                        // signature pad by answer type.
                        return new FotoHolder(GetInflatedView(Resource.Layout.recycler_photo, parent), ActivityId, false, OnPhotoClick, OnPhotoPreviewClik, OnPhotoDeleteClick);
                    }
                case Pregunta.Type.Firma:
                    {
                        return new SignatureHolder(GetInflatedView(Resource.Layout.recycler_photo, parent), ActivityId, OnPhotoClick, OnPhotoPreviewClik, OnPhotoDeleteClick);
                    }
                case Pregunta.Type.Separador:
                    {
                        return new SeparatorHolder(GetInflatedView(Resource.Layout.recycler_label, parent), ActivityId);
                    }
                case Pregunta.Type.ArchivoDescargable:
                    {
                        return new DownlableFileHolder(GetInflatedView(Resource.Layout.recycler_item_descargable, parent), ActivityId, OnDownloadFile);
                    }
                case Pregunta.Type.FechaHora:
                case Pregunta.Type.Fecha:
                    {
                        // Date-only and date-time rows share a holder. OnDateSelected later picks
                        // the output format from the question's type.
                        return new FechaHoraHolder(GetInflatedView(Resource.Layout.recycler_item_fecha_hora, parent), ActivityId, OnOpenDatePicker);
                    }
                case Pregunta.Type.Scan:
                    {
                        return new ScanHolder(GetInflatedView(Resource.Layout.recycler_scan, parent), ActivityId, OnScanButtonClick);
                    }
                case Pregunta.Type.Formula:
                    {
                        return new FormulaHolder(GetInflatedView(Resource.Layout.recycler_item_formula, parent), ActivityId);
                    }

                case Pregunta.Type.SubirArchivo:
                case Pregunta.Type.SubirFotoCarrete:
                    {
                        // The boolean is true only for SubirFotoCarrete, which tells the shared
                        // upload holder it handles images from the photo roll rather than
                        // arbitrary files.
                        return new SubirArchivoHolder(GetInflatedView(Resource.Layout.recycler_item_subir_archivo, parent), ActivityId,
                            viewType == (int)Pregunta.Type.SubirFotoCarrete, OnSubirArchivoClick, OnSubirArchivoPreviewClick, OnSubirArchivoEliminarClick);
                    }
                case Pregunta.Type.Aviso:
                    {
                        return new AvisoHolder(GetInflatedView(Resource.Layout.recycler_item_aviso, parent), ActivityId);
                    }
                case Pregunta.Type.Galeria:
                    {
                        // Gallery rows get an add-image callback and a context-menu callback that
                        // marks an image for deletion.
                        return new GaleriaHolder(GetInflatedView(Resource.Layout.recycler_item_galeria, parent), ActivityId, OnAddImageClick, OnImageContextualMenu);
                    }
            }
            return null;
        }



        /// <summary>
        /// Binds the row in two layers. The common required marker and label come first for every
        /// BaseEncuestaHolder, then a type-specific branch sets content, error state and enabled
        /// state, and attaches click handlers when the holder has none yet.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder == null) return;
            var pregunta = Items[position];
            // Non-base holders skip the shared label and required marker.
            if (holder is BaseEncuestaHolder baseEncuestaHolder)
            {
                baseEncuestaHolder.BindRequired(pregunta);
                baseEncuestaHolder.BindLabel(pregunta);
            }
            switch (pregunta.TipoRespuesta)
            {
                case Pregunta.Type.Aviso:
                    {
                        var aviso = holder as AvisoHolder;
                        aviso.Bind(pregunta);
                        break;
                    }
                case Pregunta.Type.Alfanumerico:
                    {
                        AlphaNumericHolder aHolder = holder as AlphaNumericHolder;
                        aHolder.Question = pregunta;
                        aHolder.TextListener.Question = pregunta;
                        // The text is reset on every bind because recycled holders still show the
                        // previous row's content.
                        aHolder.Content.Text = pregunta.GetAnswer();
                        ToggleError(pregunta, aHolder);
                        ToggleActivation(pregunta, aHolder);
                        break;
                    }
                case Pregunta.Type.Numerico:
                    {
                        NumericHolder numericHolder = holder as NumericHolder;
                        numericHolder.Question = pregunta;
                        numericHolder.TextListener.Question = pregunta;
                        // Exception numerics that have options show a caret that opens a
                        // single-choice list. Without options, or without the exception flag, the
                        // row is a plain number field.
                        if (pregunta.IsException)
                        {
                            if (pregunta.Opciones != null)
                            {
                                int? selectedOptionId = null;
                                string labelString = pregunta.GetAnswer();
                                // For list-style answers the stored value is an option id. For
                                // example, answer "12" shows the nombre of the option whose
                                // opcion_id is 12.
                                if (pregunta.IsList)
                                {
                                    // A non-numeric answer leaves selectedOptionId null, and the
                                    // field is shown empty.
                                    try { selectedOptionId = int.Parse(labelString); } catch { }
                                    if (selectedOptionId != null)
                                    {
                                        for (int i = 0; i < pregunta.Opciones.Count; i++)
                                        {
                                            if (pregunta.Opciones[i].opcion_id == selectedOptionId)
                                            {
                                                numericHolder.Content.Text = pregunta.Opciones[i].nombre;
                                                // Writes the matched id back as a plain integer
                                                // string, so later lookups compare against a
                                                // normalized value.
                                                pregunta.Respuesta = $"{pregunta.Opciones[i].opcion_id}";
                                                break;
                                            }
                                        }
                                    }
                                    else numericHolder.Content.Text = string.Empty;
                                }
                                else
                                {
                                    numericHolder.Content.Text = labelString;
                                }
                                Cls_Utils.Visible(numericHolder.Carret);
                                // The handler is attached once per holder. Because the holder is
                                // reused for other rows, the lambda re-reads the question from
                                // AdapterPosition instead of capturing the pregunta being bound
                                // now.
                                if (!numericHolder.Carret.HasOnClickListeners)
                                {
                                    numericHolder.Carret.Click += (a, b) =>
                                    {
                                        var questionLocal = Items[numericHolder.AdapterPosition];
                                        // GetNumericPosition gives the index of the current answer
                                        // in Opciones, or -1, which tells the dialog to preselect
                                        // nothing.
                                        var position = GetNumericPosition(questionLocal);
                                        var labels = GetLabels(questionLocal.Opciones);
                                        if (labels != null)
                                        {
                                            new Android.App.AlertDialog.Builder(Context)
                                                .SetTitle(questionLocal.nombre)
                                                .SetSingleChoiceItems(labels, position, (s1, e1) =>
                                                {
                                                    // Choosing an item marks the answer as list-based,
                                                    // clears the error, and stores the option id both in
                                                    // Respuesta and, when present, in Sender.resp_str.
                                                    questionLocal.is_list = 1;
                                                    questionLocal.Error(false);
                                                    ToggleError(questionLocal, numericHolder);
                                                    questionLocal.Respuesta = $"{questionLocal.Opciones[e1.Which].opcion_id}";
                                                    if (questionLocal.Sender != null) questionLocal.Sender.resp_str = $"{questionLocal.Opciones[e1.Which].opcion_id}";
                                                    numericHolder.Content.Text = labels[e1.Which];
                                                })
                                                .SetPositiveButton(Context.GetString(Android.Resource.String.Ok), (e, f) => { })
                                                .SetNegativeButton(Context.GetString(Android.Resource.String.Cancel), (i, l) => { })
                                                .SetCancelable(false)
                                                .Show();
                                        }
                                    };
                                }

                            }
                            else
                            {
                                Cls_Utils.Gone(numericHolder.Carret);
                                numericHolder.Content.Text = pregunta.GetAnswer();
                            }
                        }
                        else
                        {
                            // Non-exception numerics show the raw stored answer and hide the
                            // caret.
                            numericHolder.Content.Text = pregunta.GetAnswer();
                            if (pregunta.IsException) Cls_Utils.Visible(numericHolder.Carret);
                            else Cls_Utils.Gone(numericHolder.Carret);

                        }
                        // Error and enabled state are applied after the content for every numeric
                        // variant above.
                        ToggleError(pregunta, numericHolder);
                        ToggleActivation(pregunta, numericHolder);
                        break;
                    }
                case Pregunta.Type.SiNo:
                    {
                        var sinoHolder = holder as SiNoHolder;
                        sinoHolder.Bind(pregunta, () => { pregunta.SetAnswer(null); });
                        ToggleError(pregunta, sinoHolder);
                        ToggleActivation(pregunta, sinoHolder);
                        break;
                    }
                case Pregunta.Type.Foto:
                case Pregunta.Type.Firma:
                    {
                        var fHolder = holder as FotoHolder;
                        fHolder.Bind(Context, pregunta);
                        ToggleError(pregunta, fHolder);
                        ToggleActivation(pregunta, fHolder);
                        break;
                    }

                case Pregunta.Type.ListaDesplegablePredictiva:
                    {
                        var listaPredHolder = holder as ListOptionHolder;
                        // The predictive list shows an edit icon. Plain lists use an expand icon
                        // or a drop-down icon instead, set in ResolveLabelHolderForList.
                        Cls_Utils.SetDrawable(listaPredHolder.Button, Resource.Drawable.ic_edit, Resource.Color.colorPrimary);
                        ToggleError(pregunta, listaPredHolder);
                        var opcion = pregunta.GetAnswer();
                        if (!string.IsNullOrEmpty(opcion))
                        {
                            // A single-choice answer is one option id. The label is that option's
                            // nombre, or null when no option carries the id.
                            if (!pregunta.IsMultiple) listaPredHolder.Button.Text = pregunta.Opciones
                                    .Find(o => o.opcion_id == int.Parse(opcion))?.nombre;
                            else
                            {
                                // A multiple answer is a comma list of ids. For example, "3,7"
                                // becomes [3, 7], and the label joins the matching names in
                                // Opciones order, not answer order.
                                var _selected = Array.ConvertAll(opcion.Split(','), s => int.Parse(s)).ToList();
                                listaPredHolder.Button.Text = string.Join(", ", pregunta.Opciones.Where(p => _selected.Contains(p.opcion_id.Value)).Select(p => p.nombre));
                            }
                        }
                        else listaPredHolder.Button.Text = Respuesta.Empty;
                        if (!listaPredHolder.Button.HasOnClickListeners)
                        {
                            // Attached once per holder, so the current question is resolved from
                            // AdapterPosition at click time.
                            listaPredHolder.Button.Click += (sender, e) =>
                            {
                                var questionLocal = Items[listaPredHolder.AdapterPosition];
                                // The search dialog reports the chosen options. In single mode
                                // only the first one is used.
                                PredictiveSearchDialog.Open(Context as EncuestaTareaActivity, questionLocal, (s, args) =>
                                {
                                    if (!args.IsMultiple)
                                    {
                                        listaPredHolder.Button.Text = args.Opciones.First().nombre;
                                        questionLocal.SetAnswer(args.Opciones.First().opcion_id.ToString());
                                    }
                                    else
                                    {
                                        listaPredHolder.Button.Text = string.Join(", ", args.Opciones.Select(i => i.nombre).ToArray());
                                        // Ids are stored joined by "," with no space, while the
                                        // label uses ", ". RetrieveOptionsFromRespuesta and
                                        // GetCurrentOptions expect the stored form.
                                        questionLocal.SetAnswer(string.Join(",", args.Opciones.Select(i => i.opcion_id).ToArray()));
                                    }
                                    // After each new answer, dependent questions are re-enabled or
                                    // disabled, and formula rows that reference this question are
                                    // refreshed.
                                    ResolveDependencies(questionLocal);
                                    if (questionLocal.IsInFormula)
                                    {
                                        OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                    }
                                });
                            };
                        }
                        if (!listaPredHolder.ButtonEliminar.HasOnClickListeners)
                        {
                            // Clearing runs the same propagation as selecting, so dependents and
                            // formulas see the empty answer.
                            listaPredHolder.ButtonEliminar.Click += (sender, e) =>
                            {
                                var questionLocal = Items[listaPredHolder.AdapterPosition];
                                listaPredHolder.Button.Text = Respuesta.Empty;
                                questionLocal.SetAnswer(null);
                                ResolveDependencies(questionLocal);
                                if (questionLocal.IsInFormula)
                                {
                                    OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                }
                            };
                        }
                        ToggleActivation(pregunta, listaPredHolder);
                        break;
                    }

                case Pregunta.Type.SubirArchivo:
                case Pregunta.Type.SubirFotoCarrete:
                    {
                        var fileHolder = holder as SubirArchivoHolder;
                        fileHolder.Bind(Context, pregunta, false);
                        ToggleError(pregunta, fileHolder);
                        ToggleActivation(pregunta, fileHolder);
                        break;
                    }
                case Pregunta.Type.Catalogo:
                    {
                        var listHolder = holder as ListOptionHolder;
                        ToggleError(pregunta, listHolder);
                        // The catalog button is disabled while the question has no options. A
                        // child catalog has none until ResolveCatalogDependencies loads them from
                        // its parent's selection.
                        listHolder.Button.Enabled = pregunta.Opciones.Any();
                        ResolveLabelHolderForList(listHolder, pregunta);
                        if (!listHolder.Button.HasOnClickListeners)
                        {
                            listHolder.Button.Click += (object sender, EventArgs e) =>
                            {
                                var questionLocal = Items[listHolder.AdapterPosition];
                                PredictiveSearchDialog.Open(Context as EncuestaTareaActivity, questionLocal, (s, args) =>
                                {
                                    if (!args.IsMultiple)
                                    {
                                        listHolder.Button.Text = args.Opciones.First().nombre;
                                        questionLocal.SetAnswer(args.Opciones.First().opcion_id.ToString());
                                    }
                                    else
                                    {
                                        listHolder.Button.Text = string.Join(", ", args.Opciones.Select(i => i.nombre).ToArray());
                                        questionLocal.SetAnswer(string.Join(",", args.Opciones.Select(i => i.opcion_id).ToArray()));
                                    }

                                    ResolveDependencies(questionLocal);
                                    // Besides the enable/disable rules, the selected ids drive
                                    // reloading of the options of child catalog questions.
                                    ResolveCatalogDependencies(questionLocal, args.Opciones.Select(i => i.opcion_id.Value).ToArray());
                                    if (questionLocal.IsInFormula)
                                    {
                                        OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                    }
                                });
                            };
                        }
                        if (!listHolder.ButtonEliminar.HasOnClickListeners)
                        {
                            listHolder.ButtonEliminar.Click += (object sender, EventArgs e) =>
                            {
                                var questionLocal = Items[listHolder.AdapterPosition];
                                listHolder.Button.Text = Respuesta.Empty;
                                questionLocal.SetAnswer(null);
                                ResolveDependencies(questionLocal);
                                // An empty selection makes ResolveCatalogDependencies clear the
                                // options and answers of child catalog questions.
                                ResolveCatalogDependencies(questionLocal, new int[] { });
                                if (questionLocal.IsInFormula)
                                {
                                    OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                }
                            };

                        }
                        ToggleActivation(pregunta, listHolder);
                        break;
                    }
                case Pregunta.Type.ListaDesplegable:
                    {
                        var listHolder = holder as ListOptionHolder;
                        ToggleError(pregunta, listHolder);
                        // Plain drop-down lists offer no clear button; the answer changes only
                        // through the dialog.
                        Cls_Utils.Gone(listHolder.ButtonEliminar);
                        ResolveLabelHolderForList(listHolder, pregunta);
                        if (!listHolder.Button.HasOnClickListeners)
                        {
                            listHolder.Button.Click += (object sender, EventArgs e) =>
                            {
                                var questionLocal = Items[listHolder.AdapterPosition];
                                var labels = GetLabels(questionLocal.Opciones);
                                if (labels != null)
                                {
                                    var position = GetNumericPosition(questionLocal);
                                    Android.App.AlertDialog.Builder alertDialog = new Android.App.AlertDialog.Builder(Context);
                                    alertDialog.SetTitle(questionLocal.nombre);
                                    if (questionLocal.IsMultiple)
                                    {
                                        // GetSelected returns one flag per option, or null when
                                        // there is no answer. A null array shows nothing checked.
                                        bool[] selected = GetSelected(questionLocal);
                                        alertDialog.SetMultiChoiceItems(labels, selected, (s1, e1) =>
                                        {
                                            // Each tick or untick immediately recomputes the
                                            // answer from the current Respuesta plus this change,
                                            // and propagates it.
                                            var option = GetAnswerLikeTags(questionLocal, questionLocal.Opciones[e1.Which].opcion_id, e1.IsChecked);
                                            listHolder.Button.Text = option.Labels;
                                            questionLocal.SetAnswer(option.Answer);
                                            ResolveDependencies(questionLocal);
                                            if (questionLocal.IsInFormula)
                                            {
                                                OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Single choice applies the pick at once. Cancel only
                                        // closes the dialog; it does not undo changes already
                                        // applied.
                                        alertDialog.SetSingleChoiceItems(labels, position, (s1, e1) =>
                                        {
                                            listHolder.Button.Text = labels[e1.Which];
                                            questionLocal.SetAnswer(questionLocal.Opciones[e1.Which].opcion_id.ToString());
                                            ResolveDependencies(questionLocal);
                                            if (questionLocal.IsInFormula)
                                            {
                                                OnExpressionItemChanged(new FormulaEventArgs(questionLocal.formula, questionLocal.FormulaIndexs));
                                            }
                                        });
                                    }
                                    alertDialog.SetCancelable(false).SetPositiveButton(Context.GetString(Android.Resource.String.Ok), (a, b) => {
                                        // On OK, a multiple-choice label is rebuilt from the
                                        // stored Respuesta, which also normalizes that string.
                                        if (questionLocal.IsMultiple) SetMultipleLabel(listHolder.Button, questionLocal, questionLocal.Respuesta);
                                    })
                                    .SetNegativeButton(Context.GetString(Android.Resource.String.Cancel), (a, b) => { })
                                    .Show();
                                }

                            };
                        }
                        ToggleActivation(pregunta, listHolder);
                        break;
                    }
                case Pregunta.Type.ArchivoDescargable:
                    {
                        var descargaHolder = holder as DownlableFileHolder;
                        descargaHolder.Bind(Context, pregunta);
                        ToggleError(pregunta, descargaHolder);
                        ToggleActivation(pregunta, descargaHolder);
                        break;
                    }
                case Pregunta.Type.FechaHora:
                case Pregunta.Type.Fecha:
                    {
                        var fechaHHolder = holder as FechaHoraHolder;
                        fechaHHolder.Bind(pregunta);
                        ToggleError(pregunta, fechaHHolder);
                        ToggleActivation(pregunta, fechaHHolder);
                        break;
                    }
                case Pregunta.Type.Scan:
                    {
                        var scanHolder = holder as ScanHolder;
                        scanHolder.Bind(pregunta);
                        ToggleError(pregunta, scanHolder);
                        ToggleActivation(pregunta, scanHolder);
                        break;
                    }
                case Pregunta.Type.Formula:
                    {
                        var formulaHolder = holder as FormulaHolder;
                        // A formula row is bound only when it has formula text and at least one
                        // referenced question id; otherwise the holder is left as the recycled
                        // view had it.
                        if (!string.IsNullOrEmpty(pregunta.formula) && pregunta.FormulaIds.Count > 0)
                        {
                            // One token is built per referenced id, holding the value that
                            // question contributes to the formula.
                            var tokens = new List<FormulaToken>();
                            // If any step throws, such as a referenced id missing from Items, the
                            // loop stops and the holder is bound with the tokens gathered so far.
                            try
                            {
                                foreach (var id in pregunta.FormulaIds)
                                {
                                    var current = Items.Where(p => p.pregunta_id == id).FirstOrDefault();
                                    var token = new FormulaToken { pregunta_id = id };
                                    var value = current.GetAnswer();
                                    // A numeric contributes its answer, or "0" when it is empty or
                                    // list-based.
                                    if (current.TipoRespuesta == Pregunta.Type.Numerico)
                                    {
                                        if (current != null && !string.IsNullOrEmpty(value)) token.value = current.IsList ? "0" : value;
                                        else token.value = "0";
                                    }
                                    else if (current.TipoRespuesta == Pregunta.Type.SiNo)
                                    {
                                        // A Yes/No question contributes its operacion string when
                                        // answered "1", and "0" otherwise.
                                        token.value = "1".Equals(current.GetAnswer()) ? current.operacion : 0.ToString();
                                    }
                                    else if (current.TipoRespuesta == Pregunta.Type.ListaDesplegable
                                        || current.TipoRespuesta == Pregunta.Type.ListaDesplegablePredictiva
                                        || current.TipoRespuesta == Pregunta.Type.Catalogo)
                                    {
                                        // For list questions the selected option ids decide the
                                        // value. With nothing selected the token is "0".
                                        var selected = RetrieveOptionsFromRespuesta(current);
                                        if (selected.Any())
                                        {
                                            IEnumerable<Opcion> options = current.Opciones.Where(o => selected.Select(s => int.Parse(s)).Contains(o.opcion_id.Value));
                                            // The formula's command and its first complement
                                            // decide how the selected options are reduced. The
                                            // complement limits the options to the ids it names.
                                            var command = ExpressionToken.ExtractCommand(pregunta.formula);
                                            var complements = ExpressionToken.ExtractCommandComplement(pregunta.formula);
                                            // With no command in the formula, this branch assigns
                                            // no value to the token.
                                            if (!string.IsNullOrEmpty(command))
                                            {
                                                var _comp = complements.FirstOrDefault();
                                                if (_comp != null)
                                                {
                                                    options = options.Where(o => ExpressionToken.IdsFromComplement(_comp).Contains(o.opcion_id.Value)).ToList();
                                                }
                                                // Valor strings that do not parse become
                                                // float.MinValue, and the aggregate commands drop
                                                // them. For example, valor "2", "3" and "x" under
                                                // SUM give 5 and under AVG 2.5; no value gives 0.
                                                Func<Opcion, float> toValue = o => float.TryParse(o.valor, out var v) ? v : float.MinValue;
                                                // A command that matches none of these cases leaves
                                                // value as the raw answer string, for example "3,7".
                                                switch (ExpressionToken.CommandFrom(command))
                                                {
                                                    case EnumFormulaCommand.SUM:
                                                        value = options.Select(toValue).Where(c => c != float.MinValue).Sum().ToString();
                                                        break;
                                                    case EnumFormulaCommand.MINUS:
                                                        value = options.Select(toValue).Where(c => c != float.MinValue).MinusAll().ToString();
                                                        break;
                                                    case EnumFormulaCommand.MULT:
                                                        value = options.Select(toValue).Where(c => c != float.MinValue).Factorial().ToString();
                                                        break;
                                                    case EnumFormulaCommand.DIV:
                                                        value = options.Select(toValue).Where(c => c != float.MinValue).DivisionAll().ToString();
                                                        break;
                                                    case EnumFormulaCommand.COUNT:
                                                        // COUNT counts the options left after the complement
                                                        // filter, including those whose valor does not
                                                        // parse.
                                                        value = options.Count().ToString();
                                                        break;
                                                    case EnumFormulaCommand.AVG:
                                                        value = options.Select(toValue).Where(c => c != float.MinValue).DefaultIfEmpty(0).Average().ToString();
                                                        break;
                                                }
                                                token.value = value;
                                                // Marks tokens whose value came from selected
                                                // options.
                                                token.isSelectable = true;
                                            }
                                        }
                                        else token.value = 0.ToString();
                                    }
                                    else token.value = value;
                                    tokens.Add(token);
                                }
                            }
                            catch { }
                            // Binding happens even when the tokens list is partial or empty after
                            // a caught exception.
                            formulaHolder.Bind(pregunta, tokens);
                        }
                        break;
                    }
                case Pregunta.Type.Galeria:
                    {
                        var galeriaHolder = holder as GaleriaHolder;
                        galeriaHolder.Bind(Context, pregunta);
                        ToggleError(pregunta, galeriaHolder);
                        ToggleActivation(pregunta, galeriaHolder);
                        break;
                    }

            }
        }

        /// <summary>
        /// Builds the answer and label for a multiple-choice list from the current Respuesta plus
        /// one toggled id. For example, with Respuesta "3", checking 7 gives Answer "3,7" and
        /// Labels "&lt;name of 3&gt;, &lt;name of 7&gt;"; unchecking 3 instead gives Answer "" and
        /// Labels Respuesta.Empty. A null id toggles nothing and just re-derives both strings.
        /// </summary>
        public OptionsTags GetAnswerLikeTags(Pregunta questionLocal, int? opcion_id, bool isChecked)
        {
            var selected = RetrieveOptionsFromRespuesta(questionLocal);
            var tags = new OptionsTags();
            if (opcion_id.HasValue)
            {
                var option = opcion_id.ToString();
                // Unchecking removes only the first occurrence of the id string.
                if (isChecked) selected.Add(option);
                else if (selected.Contains(option)) selected.Remove(option);
            }
            if (selected.Count > 0)
            {
                // The join keeps the order of the selected ids, and an id with no matching option
                // contributes no label.
                var labels = selected.Join
                    (questionLocal.Opciones,
                    o => int.Parse(o),
                    i => i.opcion_id,
                    (o, i) => { return i.nombre; }).ToList();
                tags.Answer = string.Join(",", selected);
                // If no selected id matches an option, the answer is kept while the label falls
                // back to Respuesta.Empty.
                tags.Labels = labels.Count > 0 ? string.Join(", ", labels.ToArray()) : Respuesta.Empty;
            }
            else
            {
                tags.Answer = string.Empty;
                tags.Labels = Respuesta.Empty;
            }
            tags.Opciones = selected;
            return tags;
        }

        /// <summary>
        /// Splits Respuesta into trimmed, non-empty id strings. For example, " 3, 7,," gives ["3",
        /// "7"]. A null Respuesta makes Split throw, which is caught, so the result is an empty
        /// list.
        /// </summary>
        public List<string> RetrieveOptionsFromRespuesta(Pregunta questionLocal)
        {
            try
            {
                return questionLocal.Respuesta.Split(',',
                StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            }
            catch { return new List<string>(); }
        }

        /// <summary>
        /// Returns one flag per entry in Opciones, true where that option's id appears in
        /// Respuesta. For example, Respuesta "7,3" with option ids [3, 5, 7] gives [true, false,
        /// true]. The result is null when Respuesta is empty or when building the array throws.
        /// </summary>
        public bool[] GetSelected(Pregunta questionLocal)
        {
            bool[] selected = null;
            if (!string.IsNullOrEmpty(questionLocal.Respuesta))
            {
                try
                {
                    var options = questionLocal.Respuesta.Split(',',
                    StringSplitOptions.None).Select(x => x.Trim()).ToList();
                    if (options.Count > 0)
                    {
                        selected = new bool[questionLocal.Opciones.Count];
                        for (var i = 0; i < questionLocal.Opciones.Count; i++)
                        {
                            foreach (var o in options)
                            {
                                // A part that is not an integer is skipped without affecting the
                                // other flags.
                                try
                                {
                                    var optionSelected = int.Parse(o);
                                    if (optionSelected == questionLocal.Opciones[i].opcion_id)
                                    {
                                        selected[i] = true;
                                    }
                                }
                                catch { }
                            }
                            if (!selected[i]) selected[i] = false;
                        }
                    }
                }
                catch { };
            }
            return selected;
        }


        /// <summary>
        /// Re-evaluates the enable/disable rules of every dependency question. All is used only to
        /// iterate; the lambda returns true so it never stops early.
        /// </summary>
        public void NotifyDependencies()
        {
            Items.Where(p => p.IsDependency).All(p =>
            {
                ResolveDependencies(p);
                return true;
            });
        }

        /// <summary>
        /// Re-resolves child options for every catalog question from its current answer. Each call
        /// is an async void that starts without being awaited, so these run concurrently.
        /// </summary>
        public void NotifyCatalogDependencies()
        {
            Items.Where(p => p.IsCatalogo).All(p =>
            {
                ResolveCatalogDependencies(p, RetrieveOptionsFromRespuesta(p).Select(s => int.Parse(s)).ToArray());
                return true;
            });
        }

        /// <summary>
        /// Each entry in args.Items is used as a start position, and args.Items.Count rows from
        /// there are refreshed. For example, [4, 9] refreshes rows 4–5 and 9–10. Failures to notify
        /// are ignored.
        /// </summary>
        public void OnExpressionItemChanged(FormulaEventArgs args)
        {
            foreach (var item in args.Items)
            {
                try { NotifyItemRangeChanged(item, args.Items.Count); } catch { };
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it and its exceptions do not reach them. It loads
        /// the selected options, then visits every question whose padre_id is this question's id.
        /// For each one it rebuilds the options from the database, re-derives the answer, sets
        /// Enabled to whether options exist, refreshes the row, and recurses into that question's
        /// own children.
        /// </summary>
        private async void ResolveCatalogDependencies(Pregunta questionLocal, int[] selectedOption)
        {

            var opciones = new List<Opcion>();
            foreach (var item in selectedOption)
            {
                var conn = Repository.Instance.Connection;
                // One lookup per selected id; ids with no stored Opcion are skipped.
                var option = await conn.FindAsync<Opcion>(o => o.opcion_id == item);
                if (option != null) opciones.Add(option);
            }
            var dependencies = Items.Where(p => p.padre_id == questionLocal.pregunta_id);
            // referencia_id stays null unless both the activity and its point of sale are found;
            // then only options with a null referencia_id qualify below.
            var referencia_id = default(string);
            var actividad = await Repository.Instance.Connection
                .FindAsync<Actividad>(a => a.actividad_id == (this.ActivityId));
            if (actividad != null)
            {
                var puntoVenta = await Repository.Instance.Connection
                    .FindAsync<PuntoVenta>(p => p.punto_venta_id == (actividad.punto_venta_id));
                if (puntoVenta != null) referencia_id = puntoVenta.referencia_id;
            }
            foreach (var pregunta in dependencies)
            {
                // The parent's answer is read again for each child. When it is empty, every child
                // loses its options and answer.
                string answer = questionLocal.GetAnswer();
                var childs = Items.Where(p => p.padre_id == pregunta.pregunta_id);
                if (String.IsNullOrEmpty(answer))
                {
                    pregunta.Opciones = new List<Opcion>();
                    pregunta.SetAnswer(string.Empty);
                }
                else
                {
                    // A child that already had options and has its own children gets its answer
                    // cleared before reloading. Otherwise only the options are replaced, and the
                    // answer is re-filtered after the reload.
                    if (pregunta.Opciones.Any() && childs.Any())
                    {
                        pregunta.SetAnswer(string.Empty);
                        pregunta.Opciones = new List<Opcion>();
                    }
                    else
                    {
                        pregunta.Opciones = new List<Opcion>();
                    }
                    foreach (var option in opciones)
                    {
                        // _options is the same list object as pregunta.Opciones, so AddRange fills
                        // the question's options in place. Options from several selected parents
                        // are appended in selection order.
                        var _options = pregunta.Opciones;
                        // Child options must point at the selected option, have status 1, and
                        // either have no referencia_id or match the point of sale's referencia_id.
                        // They are ordered by orden.
                        var childOptions = await Repository.Instance.Connection
                            .Table<Opcion>()
                            .Where(
                                v => (v.padre_id == option.opcion_id && v.status == 1) &&
                                ((v.referencia_id == null) ||
                                (
                                    referencia_id != null &&
                                    v.referencia_id == referencia_id
                                )))
                            .OrderBy(o => o.orden).ToListAsync();
                        _options.AddRange(childOptions);

                    }
                    // A null id toggles nothing; the child's remaining answer ids are re-joined
                    // and written back.
                    var answerLikeTag = GetAnswerLikeTags(pregunta, null, false);
                    pregunta.SetAnswer(answerLikeTag.Answer);
                }

                // A child with no loaded options is disabled, which OnBindViewHolder applies
                // through ToggleActivation.
                pregunta.Enabled = pregunta.Opciones.Any();
                var position = Items.FindIndex(p => p.pregunta_id == pregunta.pregunta_id);
                if (position != -1) NotifyItemChanged(position);
                // Recursing with the child's own answer spreads the change down the whole padre_id
                // chain.
                ResolveCatalogDependencies(pregunta, RetrieveOptionsFromRespuesta(pregunta).Select(s => int.Parse(s)).ToArray());
            }
        }

        /// <summary>
        /// Sets the list button's icon and text from the stored answer. For single choice, a
        /// non-empty Sender.resp_str takes precedence over Respuesta, and Select writes the matched
        /// id back into Respuesta. For multiple choice, Sender.resp_str is used whenever Sender
        /// exists, even if empty.
        /// </summary>
        public void ResolveLabelHolderForList(ListOptionHolder listHolder, Pregunta pregunta)
        {
            if (!pregunta.IsMultiple)
            {
                Cls_Utils.SetDrawable(listHolder.Button, Resource.Drawable.ic_expand, Resource.Color.colorPrimary);
                if (pregunta.Sender != null)
                {
                    if (!string.IsNullOrEmpty(pregunta.Sender.resp_str))
                        Select(listHolder.Button, pregunta, pregunta.Sender.resp_str);
                    else if (!string.IsNullOrEmpty(pregunta.Respuesta))
                        Select(listHolder.Button, pregunta, pregunta.Respuesta);
                    else listHolder.Button.Text = Respuesta.Empty;
                }
                else
                {
                    if (string.IsNullOrEmpty(pregunta.Respuesta))
                        listHolder.Button.Text = Respuesta.Empty;
                    else Select(listHolder.Button, pregunta, pregunta.Respuesta);
                }
            }
            else
            {
                Cls_Utils.SetDrawable(listHolder.Button, Resource.Drawable.ic_arrow_drop_down_list, Resource.Color.colorPrimary);
                SetMultipleLabel(listHolder.Button, pregunta, pregunta.Sender != null ? pregunta.Sender.resp_str : pregunta.Respuesta);
            }
        }

        /// <summary>
        /// Does nothing unless the question has a formula. Each expression token is evaluated
        /// against the current answer ids, and the result sets Enabled on every question whose id
        /// the token lists.
        /// </summary>
        public void ResolveDependencies(Pregunta question)
        {
            if (!question.HasFormula) return;
            var currentOptions = GetCurrentOptions(question);
            var conditionResults = new Dictionary<ExpressionToken, bool>();
            question.Expression.Tokens.ForEach(expression =>
            {
                conditionResults.Add(expression, expression.ComputeCondition(currentOptions));
            });
            // Ordering by result applies false outcomes first and true ones last. A question
            // targeted by several tokens ends with the state from a true token when any token is
            // true.
            foreach (var item in conditionResults.OrderBy(o => o.Value))
            {
                foreach (var p in Items.Where(p => p.pregunta_id.HasValue && item.Key.Values.Contains(p.pregunta_id.Value)))
                {
                    var position = Items.FindIndex(x => x.pregunta_id == p.pregunta_id);
                    if (position != -1)
                    {
                        // The target becomes enabled when the result matches an Enable token, and
                        // disabled otherwise. A non-Enable token with a true result disables it;
                        // with a false result it enables it.
                        if (item.Value)
                        {
                            p.Enabled = item.Key.Event == ExpressionToken.Action.Enable ? true : false;
                        }
                        else
                        {
                            p.Enabled = item.Key.Event == ExpressionToken.Action.Enable ? false : true;
                        }
                        try
                        {
                            // Refreshes the target row so ToggleActivation shows the new state;
                            // notification errors are ignored.
                            NotifyItemChanged(position);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the answer as a comma list of integers. "3,7" gives [3, 7]. An empty answer
        /// yields [""], which fails to parse, and any non-integer part also fails; both, like a
        /// null answer, give an empty list.
        /// </summary>
        public static List<int> GetCurrentOptions(Pregunta question)
        {
            try
            {
                return question.GetAnswer().Split(',',
                StringSplitOptions.None)
                .Select(x => int.Parse(x)).ToList();
            }
            catch { return new List<int> { }; }
        }

        /// <summary>
        /// Applies the same enable rule as ResolveDependencies to a given list of questions. Each
        /// one found in Items is refreshed from its position onward, with the question wrapped as a
        /// Java object for the payload.
        /// </summary>
        public void UpdateQuestions(bool pResult, ExpressionToken pToken, List<Pregunta> pToUpdate)
        {
            foreach (var p in pToUpdate)
            {
                var position = Items.FindIndex(x => x.pregunta_id == p.pregunta_id);
                if (position != -1)
                {
                    if (pResult) p.Enabled = (pToken.Event == ExpressionToken.Action.Enable ? true : false);
                    else p.Enabled = (pToken.Event == ExpressionToken.Action.Enable ? false : true);
                    try { NotifyItemRangeChanged(position, Items.Count, p.ToJavaObject<Pregunta>()); } catch { }
                }
            }
        }

        /// <summary>
        /// Shows the names for a comma list of ids and writes the list back to Respuesta. A null
        /// resp is caught and treated as empty; an empty resp yields [""], which is also treated as
        /// no selection. In that case the button shows Respuesta.Empty and Respuesta becomes empty.
        /// The button may be null, in which case only Respuesta is updated.
        /// </summary>
        public static void SetMultipleLabel(Android.Widget.TextView button, Pregunta pregunta, string resp)
        {
            var selected = new List<string>();
            try
            {
                selected = resp.Split(',', StringSplitOptions.None).ToList();
                if (selected.Count == 1 && string.IsNullOrEmpty(selected.FirstOrDefault()))
                {
                    selected = new List<string>();
                }

            }
            catch
            {

            }
            if (selected.Count > 0)
            {
                // Ids without a matching option produce no name, but they are still kept in the
                // rewritten Respuesta.
                var labels = selected.Join
                    (pregunta.Opciones,
                    o => int.Parse(o),
                    i => i.opcion_id,
                    (o, i) => { return i.nombre; }).ToList();
                if (button != null)
                    button.Text = string.Join(", ", labels.ToArray());
                pregunta.Respuesta = string.Join(",", selected.ToArray());
            }
            else
            {
                if (button != null)
                    button.Text = Respuesta.Empty;
                pregunta.Respuesta = string.Empty;
            }
        }

        /// <summary>
        /// Counts stored options whose padre_id is this option's id, so true means the option has
        /// child options.
        /// </summary>
        public async Task<bool> HasChilds(Opcion opcion)
        {
            var childs = await Repository.Instance.Connection.Table<Opcion>()
                .Where(f => f.padre_id == opcion.opcion_id).CountAsync();
            return childs > 0;
        }

        /// <summary>
        /// Looks up the option whose id equals resp and shows its name. The matched id is written
        /// back in canonical form, so " 07" becomes "7". A non-numeric resp is treated as 0, and
        /// with no match the button text and Respuesta stay unchanged.
        /// </summary>
        public void Select(Android.Widget.Button button, Pregunta pregunta, string resp)
        {
            var value = 0;
            try { value = int.Parse(resp); } catch { }
            for (int i = 0; i < pregunta.Opciones.Count; i++)
            {
                if (pregunta.Opciones[i].opcion_id == value)
                {
                    button.Text = pregunta.Opciones[i].nombre;
                    pregunta.Respuesta = value.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the index in Opciones of the option whose id equals the answer, for use as the
        /// preselected item in a single-choice dialog. An empty or unparsable answer, or an id not
        /// in the list, returns -1.
        /// </summary>
        int GetNumericPosition(Pregunta pregunta)
        {
            int answerId = -1;
            try
            {
                if (!string.IsNullOrEmpty(pregunta.Respuesta))
                {
                    answerId = int.Parse(pregunta.Respuesta);
                }
                if (answerId != -1) return pregunta.Opciones.FindIndex(o => answerId == o.opcion_id);

            }
            catch { }
            return answerId;
        }

        //Enable/disable
        public void ToggleActivation(Pregunta pregunta, BaseEncuestaHolder holder)
        {
            // The holder applies the enabled state that the dependency resolvers stored on the
            // question.
            holder.Toggle(pregunta.Enabled);
        }

        public void ToggleError(Pregunta pregunta, BaseEncuestaHolder holder)
        {
            // The holder reads the question's own error state, so callers set or clear the error
            // on the question before calling this.
            holder.BindError(pregunta);
        }

        /// <summary>
        /// Never returns null: a null list gives an empty array, so the null checks on the result
        /// always pass and the dialog opens with no items.
        /// </summary>
        public string[] GetLabels(List<Opcion> opciones)
        {
            if (opciones == null) opciones = new List<Opcion>();
            return opciones.Select(x => x.nombre).ToArray();
        }

        /// <summary>
        /// Stores "1" for yes and "0" for no, then re-runs the enable/disable rules. When the
        /// question has an operacion, the formula rows listed in FormulaIndexs are refreshed.
        /// </summary>
        public void OnSinoValueChanged(OnSiNoChangedEventArgs args)
        {
            var pregunta = Items[args.Position];
            pregunta.SetAnswer(args.Value.Value ? 1.ToString() : 0.ToString());
            ResolveDependencies(pregunta);
            if (!string.IsNullOrEmpty(pregunta.operacion))
            {
                OnExpressionItemChanged(new FormulaEventArgs(args.Value.Value ? pregunta.operacion : 0.ToString(), pregunta.FormulaIndexs));
            }
        }

        /// <summary>
        /// Async void. It opens the ZXing scanner for the row captured at click time. A null result
        /// leaves the answer untouched; otherwise the scanned text becomes the answer and the row
        /// is redrawn.
        /// </summary>
        private async void OnScanButtonClick(int position)
        {
            var pregunta = Items[position];
            var scanner = new MobileBarcodeScanner();
            scanner.TopText = Context.GetString(Resource.String.scan_barcode);
            var result = await scanner.Scan();
            if (result != null)
            {
                pregunta.SetAnswer(result.Text);
                NotifyItemChanged(position);
            }
        }

        /// <summary>
        /// Opens the picker seeded with the current answer and the row position. The selection
        /// comes back through OnDateSelected with that position.
        /// </summary>
        private void OnOpenDatePicker(int position)
        {
            var pregunta = Items[position];
            var current = pregunta.GetAnswer();
            var picker = new DateTimePicker(Context) { Position = position, Current = current, Pregunta = pregunta };
            picker.SelectDate += OnDateSelected;
            picker.Open();
        }

        private void OnDateSelected(object sender, OnSelectDateTimeEventArgs args)
        {
            var pregunta = Items[args.Position];
            // Date-only questions store "dd-MM-yyyy". Date-time questions also store the time as
            // "HH:mm:ss" in 24-hour form.
            string dateString = args.Date.ToString(pregunta.TipoRespuesta == Pregunta.Type.Fecha ? "dd-MM-yyyy" : "dd-MM-yyyy HH:mm:ss");
            pregunta.SetAnswer(dateString);
            NotifyItemChanged(args.Position);
        }

        /// <summary>
        /// Async void. It asks DownloadHelper for this question's download. A successful download
        /// is opened if the file exists on disk, and a running or paused one only shows a toast.
        /// Any other status, or no download record at all, falls back to ProcessManualDownload.
        /// </summary>
        private async void OnDownloadFile(int position)
        {
            var pregunta = Items[position];
            try
            {
                var descarga = await DownloadHelper.Instance.DownloadFor(pregunta);
                if (descarga != null)
                {
                    var status = DownloadHelper.Instance.QueryDownloadStatus(descarga);
                    if (status == DownloadStatus.Successful)
                    {
                        if (DownloadHelper.Exists(pregunta.filename))
                        {
                            // opened_status records whether the system could open the downloaded
                            // file.
                            pregunta.opened_status = Cls_Utils.OpenFile(Context, Database.FileAccessHelper.GetDownLoadFilePath(pregunta.filename)) ? Archivo.Status.Opened : Archivo.Status.NotFound;
                        }
                        else
                        {
                            pregunta.opened_status = Archivo.Status.NotOpened;
                            Cls_Utils.Toast(Context, Resource.String.err_file_does_not_exits);
                        }
                    }
                    else if (status == DownloadStatus.Running)
                    {
                        Cls_Utils.Toast(Context, Resource.String.file_download_running);
                    }
                    else if (status == DownloadStatus.Paused)
                    {
                        Cls_Utils.Toast(Context, Resource.String.file_downloaded_paused);
                    }
                    else ProcessManualDownload(pregunta, position);
                }
                else ProcessManualDownload(pregunta, position);
            }
            catch (Exception ex)
            {
                pregunta.opened_status = Archivo.Status.Error;
                // Every failure sets the Error status. A message containing "500" shows the
                // file-not-exists text, and any other shows the generic download error.
                Cls_Utils.Toast(Context, ex.Message.Contains("500") ? Resource.String.err_file_not_exists : Resource.String.err_download);
            }
        }

        /// <summary>
        /// Respuesta doubles as the local path of the downloaded file. If it is empty or points to
        /// no file, the file is downloaded, the path is stored and saved to the database, the file
        /// is opened and the row redrawn. A null result from the download marks a network error.
        /// Otherwise the existing local file is opened directly.
        /// </summary>
        public async void ProcessManualDownload(Pregunta pregunta, int position)
        {
            if (string.IsNullOrEmpty(pregunta.Respuesta) || !File.Exists(pregunta.Respuesta))
            {
                string local = await FileHelper.DownLoad(Context, pregunta.filename);
                if (local != default(string))
                {
                    pregunta.Respuesta = local;
                    // Persisting the path lets later sessions open the cached file without
                    // downloading it again.
                    await Repository.Instance.Connection.UpdateAsync(pregunta);
                    pregunta.opened_status = Cls_Utils.OpenFile(Context, local) ? Archivo.Status.Opened : Archivo.Status.NotFound;
                    NotifyItemChanged(position);
                }
                else
                {
                    pregunta.opened_status = Archivo.Status.NetworkError;
                }
            }
            else
            {
                if (File.Exists(pregunta.Respuesta))
                {
                    // The stored path already exists here, so only the open result decides between
                    // Opened and NotFound.
                    pregunta.opened_status = Cls_Utils.OpenFile(Context, pregunta.Respuesta) ? Archivo.Status.Opened : Archivo.Status.NotFound;
                }
                else
                {
                    pregunta.opened_status = Archivo.Status.NotOpened;
                    Cls_Utils.Toast(Context, Resource.String.err_file_does_not_exits);
                }
            }
        }

        /// <summary>
        /// Only the stored path is cleared. Unlike OnPhotoDeleteClick, no file is deleted.
        /// </summary>
        private void OnSubirArchivoEliminarClick(int position)
        {
            Items[position].SetAnswer(default(string));
            NotifyItemChanged(position);
        }

        /// <summary>
        /// After the storage permission check, photo-roll answers open in the image viewer and
        /// other files are opened by the system. With no path, a toast matching the type is shown.
        /// </summary>
        private void OnSubirArchivoPreviewClick(int position)
        {
            var pregunta = Items[position];
            FrameWork.AppPermissions.CheckStoragePermission(Context as EncuestaTareaActivity, () =>
            {
                var filePath = pregunta.GetAnswer();
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (pregunta.TipoRespuesta == Pregunta.Type.SubirFotoCarrete)
                    {
                        ImageViewer.Open(Context, filePath, false);
                    }
                    else Cls_Utils.OpenFile(Context, filePath);
                }
                else Cls_Utils.Toast(Context, pregunta.TipoRespuesta == Pregunta.Type.SubirFotoCarrete ? Resource.String.err_no_image_attached : Resource.String.err_no_file_attached);
            },
            null);
        }

        /// <summary>
        /// The row index is stored on the activity first, so the picker result delivered through
        /// OnImagePickerSelected or OnFilePickerSelected can be matched to this question. The
        /// event's delegate is read at this moment, so handlers must already be subscribed.
        /// </summary>
        private void OnSubirArchivoClick(int position)
        {
            var pregunta = Items[position];
            var activity = Context as EncuestaTareaActivity;
            if (activity != null) activity.Position = position;
            if (pregunta.TipoRespuesta == Pregunta.Type.SubirFotoCarrete) Base.BaseActivity.OpenImagePicker(Context, OnImagePickerSelected);
            else Base.BaseActivity.OpenFilePicker(Context, OnFilePickerSelected);
        }

        /// <summary>
        /// Deletes the image file at the stored path before clearing the answer, so preview then
        /// reports no image attached.
        /// </summary>
        private void OnPhotoDeleteClick(int position)
        {
            var pregunta = Items[position];
            FrameWork.FileHelper.Delete(pregunta.GetAnswer());
            pregunta.SetAnswer(null);
            NotifyItemChanged(position);
        }

        /// <summary>
        /// After the camera permission check, the image viewer opens. For signatures the viewer
        /// receives true.
        /// </summary>
        private void OnPhotoPreviewClik(int position)
        {
            var pregunta = Items[position];
            FrameWork.AppPermissions.CheckCameraPermission(Context as EncuestaTareaActivity, () =>
            {
                var filePath = pregunta.GetAnswer();
                if (!string.IsNullOrEmpty(filePath)) ImageViewer.Open(Context, filePath, pregunta.TipoRespuesta == Pregunta.Type.Firma);
                else Cls_Utils.Toast(Context, Resource.String.err_no_image_attached);
            },
            null);
        }

        /// <summary>
        /// Records the row on the activity, then opens the camera for Foto. Any other type reaching
        /// here, such as Firma, opens the signature pad.
        /// </summary>
        private void OnPhotoClick(int position)
        {
            var pregunta = Items[position];
            var activity = Context as EncuestaTareaActivity;
            if (activity != null) activity.Position = position;
            if (pregunta.TipoRespuesta == Pregunta.Type.Foto)
            {
                Base.BaseActivity.ImageIntent(Context, OnImageSelected);
            }
            else SignaturePadActivity.Open(Context);
        }

        //Events

        public event Action<Intent, Android.Net.Uri, Java.IO.File> OnImageSelected;
        /// <summary>
        /// These events are handed to the picker helpers as callbacks. They receive the result
        /// intent, a URI and a file, and use the activity's Position to know which row asked.
        /// </summary>
        public event Action<Intent, Android.Net.Uri, Java.IO.File> OnImagePickerSelected;
        public event Action<Intent, Android.Net.Uri, Java.IO.File> OnFilePickerSelected;
        /// <summary>
        /// Used by Galeria rows through OnAddImageClick.
        /// </summary>
        public event Action<Intent, Android.Net.Uri, Java.IO.File> OnGalleryImageSelected;

        /// <summary>
        /// Same flow as OnPhotoClick for Foto, except that the result goes to
        /// OnGalleryImageSelected so the activity can add it to the gallery list.
        /// </summary>
        private void OnAddImageClick(int position)
        {
            var activity = Context as EncuestaTareaActivity;
            if (activity != null) activity.Position = position;
            Base.BaseActivity.ImageIntent(Context, OnGalleryImageSelected);
        }

        /// <summary>
        /// Removing a gallery image only flags it with se_elimina and redraws the row. ItemPosition
        /// indexes ImagenesValidas.
        /// </summary>
        private void OnImageContextualMenu(ContextualMenuEventArgs args)
        {
            var pregunta = Items[args.Position];
            if (pregunta != null)
            {
                pregunta.ImagenesValidas[args.ItemPosition].se_elimina = true;
                NotifyItemChanged(args.Position);
            }
        }
        /// <summary>
        /// Result of GetAnswerLikeTags. Answer holds ids joined by ",", Labels holds names joined
        /// by ", " or Respuesta.Empty, and Opciones holds the selected id strings.
        /// </summary>
        public class OptionsTags
        {
            public string Answer { get; set; }
            public string Labels { get; set; }
            public List<string> Opciones { get; set; } = new List<string>();
        }

    }
}
