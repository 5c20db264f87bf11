/*
 * Shows a question's options in a searchable list and reports the chosen option or options back to
 * the caller. Open turns the stored answer into CurrentOptions, sets BaseActivity and shows the
 * fragment; OnCreateDialog then builds the view through InitView, which wires the toolbar,
 * select-all box, multiple button and search box and ends by calling Load to fill the adapter. In
 * single mode a tap reports one option and closes, while in multiple mode taps toggle flags on the
 * adapter's items and the multiple button reports the selected ones. Opciones and
 * OpcionesSeleccionadas read the adapter's current items, so the active filter bounds what
 * select-all and the multiple button act on. Closing goes through OnDismiss, so the close handler
 * also runs after a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Queries;
using Android.Runtime;
using SiProVen.Shared.Entities;
using SiProven.Droid.Events;
using SiProven.Droid.UI;
using SiProVen.Shared.Application;
using SiProven.Droid.Adapter;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid.PopUp
{
    public class PredictiveSearchDialog : BaseDialog
    {
        private Button _btnMultiple;
        private CheckBox _chkSelectAll;

        private Android.Support.V7.Widget.SearchView FilterText;

        /// <summary>
        /// Set only by the constructor; it may be null, since Open defaults cancelHandler to null.
        /// </summary>
        private readonly EventHandler<DialogClickEventArgs> OnClose;

        public bool IsMultiple { get; set; }

        public BaseActivity BaseActivity { get; set; }

        public EventHandler<PredictiveEventArgs> OnItemSelected { get; private set; }

        public string Title { get; private set; }

        public Pregunta Question { get; private set; }

        /// <summary>
        /// Holds the previously answered option ids that Load marks as selected; Open replaces this
        /// empty default before the dialog is shown.
        /// </summary>
        public List<int?> CurrentOptions { get; set; } = new List<int?>();



        public PredictiveSearchAdapter Adapter { get; set; }

        /// <summary>
        /// IsMultiple is copied from the question here, but its public setter lets a caller change
        /// the mode before the view is built.
        /// </summary>
        public PredictiveSearchDialog(Pregunta question, EventHandler<PredictiveEventArgs> selectedHandler, EventHandler<DialogClickEventArgs> cancelHandler)
        {
            Question = question;
            Title = question.nombre;
            OnItemSelected = selectedHandler;
            OnClose = cancelHandler;
            IsMultiple = question.IsMultiple;
        }

        /// <summary>
        /// Needs Recycler from Init and _chkSelectAll from InitView, which is why InitView calls it
        /// last.
        /// </summary>
        public override void Load()
        {
            // Each option is copied into a list item whose seleccionado flag is true when its id
            // is in CurrentOptions, e.g. CurrentOptions [3, 7] marks options 3 and 7 and leaves
            // the rest unchecked.
            List<SimpleListItemListado> opciones = Question.Opciones.Select(o => new SimpleListItemListado
            {
                opcion_id = o.opcion_id,
                nombre = o.nombre,
                orden = o.orden,
                pregunta_id = o.pregunta_id,
                seleccionado = CurrentOptions.Find(i => i == o.opcion_id) != null
            }).ToList();
            Adapter = new PredictiveSearchAdapter(BaseActivity, opciones.Cast<QueryResult>().ToList(), IsMultiple);
            // Unsubscribing first stops a second call to Load from attaching the handler twice.
            Adapter.ItemClick -= OnSelected;
            Adapter.ItemClick += OnSelected;
            Recycler.SetAdapter(Adapter);

            if (IsMultiple)
                UpdateMultipleButtonState();
            else
            {
                // FirstOrDefault gives null when the list is empty, and then no option matches.
                var position = Question.Opciones.FindIndex(i => i.opcion_id == CurrentOptions.FirstOrDefault());
                // Scrolling one row above the match leaves the previous option visible; positions
                // 0 and 1 need no scroll.
                if (position != -1 && position > 1)
                    Recycler.ScrollToPosition(position - 1);
            }
            // Select-all starts checked only when every option is selected; note it compares
            // against the question's options, not the filtered items.
            _chkSelectAll.Checked = OpcionesSeleccionadas.Count == Question.Opciones.Count;
        }

        /// <summary>
        /// position indexes the adapter's current, possibly filtered items, so the option is taken
        /// from the item rather than from Question.Opciones by index.
        /// </summary>
        private void OnSelected(object sender, int position)
        {
            var item = Adapter.Items[position];
            if (item is SimpleListItemListado opcion)
            {
                if (IsMultiple)
                {
                    // In multiple mode a tap only toggles the option; nothing is reported until
                    // the multiple button is pressed.
                    opcion.seleccionado = !opcion.seleccionado;
                    Adapter.NotifyItemChanged(position);
                    UpdateMultipleButtonState();
                    // Unselecting any single option clears select-all.
                    if (!opcion.seleccionado)
                        _chkSelectAll.Checked = false;
                }
                else
                {
                    // The reported option is looked up by id in the question's full list, while
                    // Position is the row in the filtered list.
                    OnItemSelected?.Invoke(sender, new PredictiveEventArgs
                    {
                        Opciones = new List<Opcion> { Question.Opciones.Find(o => o.opcion_id == opcion.opcion_id) },
                        Position = position,
                        IsMultiple = IsMultiple
                    });
                    // Dismiss runs OnDismiss, so OnClose fires right after OnItemSelected.
                    Dismiss();
                }
            }

        }

        /// <summary>
        /// Called only from multiple-mode paths; the button shows while at least one current item
        /// is selected.
        /// </summary>
        private void UpdateMultipleButtonState()
        {
            if (OpcionesSeleccionadas.Count > 0)
                Cls_Utils.Visible(_btnMultiple);
            else
                Cls_Utils.Gone(_btnMultiple);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            OnClose?.Invoke(this, new DialogClickEventArgs(0));
        }

        /// <summary>
        /// Inflation and the builder both use BaseActivity, so it has to be set before the fragment
        /// creates its dialog, as Open does.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            View view = LayoutInflater.From(BaseActivity).Inflate(Resource.Layout.dialog_predictive_search, null);
            CurrentView = view;
            InitView(view);

            var builder = new AlertDialog.Builder(BaseActivity);
            builder.SetCancelable(false).SetView(view);
            AlertDialog alert = builder.Create();
            alert.SetCancelable(false);
            // A touch outside closes the dialog, and that dismissal also reaches OnClose through
            // OnDismiss.
            alert.SetCanceledOnTouchOutside(true);
            alert.Show();
            return alert;
        }

        private void InitView(View view)
        {
            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbarDialog);

            // The toolbar's close action dismisses the dialog, which reports OnClose without any
            // selection.
            Cls_Utils.ToCloseMode(
                toolbar,
                IsMultiple ? Resource.String.dialog_title_multiple_search : Resource.String.dialog_title_predictive_search,
                () => Dismiss()
                );

            _btnMultiple = view.FindViewById<Button>(Resource.Id.btnMultiple);
            // The click is wired in both modes, but single mode hides the button below, so it is
            // reachable only in multiple mode.
            _btnMultiple.Click += OnMultipleClick;

            TextView title = view.FindViewById<TextView>(Resource.Id.txtTitle);
            title.Text = Title;

            _chkSelectAll = view.FindViewById<CheckBox>(Resource.Id.chkSelectAll);
            if (IsMultiple)
            {
                // Shown at first; Load then hides the button again when no option starts selected.
                Cls_Utils.Visible(_btnMultiple);
                Cls_Utils.Visible(_chkSelectAll);

                // Click fires only on a user tap, so setting Checked from code in Load and
                // OnSelected does not run OnCheckAll.
                _chkSelectAll.Click += OnCheckAll;
            }
            else
            {
                Cls_Utils.Gone(_chkSelectAll);
                Cls_Utils.Gone(_btnMultiple);
            }

            FilterText = view.FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.filterText);
            Cls_Utils.Adjust(FilterText);

            InitFilterText();

            // Init supplies Recycler; the filter handlers registered just above use it only when
            // they fire later, but Load uses it at once.
            Init(Component.View.RecyclerView);
            Recycler.AddItemDecoration(new UI.DividerItemDecoration(BaseActivity, Resource.Drawable.divider_normal));

            Load();
        }

        private void OnCheckAll(object sender, EventArgs e)
        {
            // Select-all acts only on the options currently in the adapter, so when a filter is
            // active only the visible options change.
            Opciones.ForEach(item => item.seleccionado = ((CheckBox)sender).Checked);
            // Every visible row may have changed, so the whole list is redrawn.
            Adapter.NotifyDataSetChanged();
            UpdateMultipleButtonState();
        }

        /// <summary>
        /// Recomputed on every read from the adapter's current items, so it follows the filter.
        /// </summary>
        public List<SimpleListItemListado> Opciones => this.Adapter.Items.Where(i => i is SimpleListItemListado).Cast<SimpleListItemListado>().ToList();

        public List<SimpleListItemListado> OpcionesSeleccionadas => Opciones.Where(i => i.seleccionado).ToList();


        private void OnMultipleClick(object sender, EventArgs e)
        {
            // Read once, because each read of OpcionesSeleccionadas rebuilds the list from the
            // adapter.
            var selected = OpcionesSeleccionadas;
            if (selected.Count > 0)
            {
                var opciones = new List<Opcion>();
                foreach (var item in selected)
                {
                    // Matched by id against the question's full option list; a missing id adds
                    // null.
                    opciones.Add(Question.Opciones.Find(o => o.opcion_id == item.opcion_id));
                }
                // Position is not set here, since several options are reported at once.
                OnItemSelected?.Invoke(sender, new PredictiveEventArgs { Opciones = opciones, IsMultiple = IsMultiple });
                Dismiss();
            }
            else
                Cls_Utils.Toast(BaseActivity, "Selecciona al menos un elemento", ToastLength.Long);
        }

        /// <summary>
        /// Both handlers check Adapter for null because a query event could arrive before Load has
        /// created it.
        /// </summary>
        public void InitFilterText()
        {
            FilterText.QueryTextChange += (sender, e) =>
            {
                // Jumps back to the top so the first filtered result is in view.
                Recycler.ScrollToPosition(0);
                if (Adapter != null)
                    Adapter.Filter.InvokeFilter(e.NewText);
            };
            // Submitting re-runs the filter with the final text but does not scroll.
            FilterText.QueryTextSubmit += (sender, e) =>
            {
                if (Adapter != null)
                    Adapter.Filter.InvokeFilter(e.Query);
            };
        }

        public static void Open(BaseActivity context, Pregunta question, EventHandler<PredictiveEventArgs> selectedHandler, EventHandler<DialogClickEventArgs> cancelHandler = null)
        {
            var dialog = new PredictiveSearchDialog(question, selectedHandler, cancelHandler);
            // For multiple choice the stored answer is split on commas and each piece parsed, e.g.
            // "3,7" gives [3, 7]; a single answer gives a one-element list.
            dialog.CurrentOptions = question.IsMultiple ? question.GetAnswer().Split(',').Select(o => o.ParseTo<int?>()).ToList() : new List<int?> { question.GetAnswer().ParseTo<int?>() };
            // Set before Show because OnCreateDialog inflates its view from BaseActivity.
            dialog.BaseActivity = context;
            dialog.Show(context.SupportFragmentManager, "_PredictiveSearchDialog");
        }
    }
}
