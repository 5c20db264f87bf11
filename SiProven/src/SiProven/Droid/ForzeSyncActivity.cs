/*
 * Lists the activities that can be forced to sync, lets the user mark some of them, and uploads
 * the marked ones after confirmation. Load fetches the rows off the UI thread through Get, grouped
 * by date, and rebuilds the adapter, keeping the marks of ids still in Selected. Selected is the
 * shared state: row taps, the select-all checkbox in the toolbar and OnBackPressed all change it,
 * and UpdateButton redraws the sync button and checkbox label from its count. After a successful
 * upload, the selection is cleared, the list is reloaded and an OK result is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProVen;
using SiProVen.Shared.Application;
using SiProVen.Shared.Queries;
using SiProVen.Shared.Status;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Application;
using SiProven.Droid.FrameWork.Helpers;
using SiProven.Droid.UI;
using Component = SiProVen.Shared.Application.Component;

namespace SiProven.Droid
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ForzeSyncActivity : BaseActivity
    {
        public ActivityAdapter Adapter { get; private set; }

        /// <summary>
        /// Ids of the marked rows. A row's id is its server id, or its local actividad_id while the
        /// server id is 0. For example, server id 0 with local id 15 gives 15, and server id 902
        /// gives 902.
        /// </summary>
        private List<int> Selected;

        private Button SyncButton;
        private Android.Support.V7.Widget.SearchView FilterText;

        private IMenuItem Item;
        private CheckBox Marker;

        /// <summary>
        /// UpdateButton turns this on as soon as something is selected, and only OnBackPressed
        /// turns it off. While it is on, the select-all item stays visible even with nothing
        /// selected, and Back clears the selection instead of leaving.
        /// </summary>
        private bool IsSelectionMode = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // An inactive user is killed and sent to the root screen, and none of the screen is
            // built.
            if (AppPreferences.Instance.IsUserInactive)
            {
                KillUser(() => NavigateToRoot());
                return;
            }

            SetContentView(Resource.Layout.activity_force_sync);

            Selected = new List<int>();

            BackToolbar(Resource.String.sync_header);

            SyncButton = FindViewById<Button>(Resource.Id.buttonSyncForce);

            Cls_Utils.Visible(SyncButton);
            UpdateButton();

            Init(Component.View.RecyclerView);
            Init(Component.View.Refresher);

            Recycler.AddItemDecoration(new UI.DividerItemDecoration(this, Resource.Drawable.item_divider));
            Refresher.Refresh += (a, b) => Load();

            FilterText = FindViewById<Android.Support.V7.Widget.SearchView>(Resource.Id.buscadorLista);
            Cls_Utils.Adjust(FilterText);

            InitFilterText();

            SyncButton.Click += SyncButtonClick;

            Load();
        }

        private void InitFilterText()
        {
            FilterText.QueryTextChange += (sender, e) =>
            {
                Recycler.ScrollToPosition(0);

                if (Adapter != null)
                {
                    Adapter.Filter.InvokeFilter(e.NewText);
                }
            };

            FilterText.QueryTextSubmit += (sender, e) =>
            {
                if (Adapter != null)
                {
                    Adapter.Filter.InvokeFilter(e.Query);
                }
            };
        }

        /// <summary>
        /// IsLoading makes overlapping calls (pull-to-refresh, retry actions, the reload after an
        /// upload) return at once. A null or empty result shows the empty-state message, and a
        /// failure shows the load-error message, both with a retry action. In every case, the
        /// finally block updates the button and stops the refresh spinner.
        /// </summary>
        private async void Load()
        {
            if (IsLoading) return;
            IsLoading = true;

            Show(Component.View.Progress);

            try
            {
                var activities = await Get();
                // A reload keeps the marks of the rows still selected.
                activities?.OfType<ActividadListado>().ToList().ForEach(m => m.marked = Selected.Contains(m.actividad_server_id == 0 ? m.actividad_id : m.actividad_server_id.Value));
                if (activities != null && activities.Count > 0)
                {
                    Adapter = new ActivityAdapter(this, activities, true);
                    Adapter.ItemClick += ItemClick;
                    Adapter.MarkItemClick += MarkItemClick;
                    Recycler.SetAdapter(Adapter);

                    Show(Component.View.Content);
                }
                else
                {
                    Empty(Resource.String.empty_ongoing_activities, Resource.String.list_actions, Component.Alert.Info, (a, b) => Load());
                }
            }
            catch
            {
                Empty(Resource.String.load_error_ongoing_activities, Resource.String.list_actions, Component.Alert.Error, (a, b) => Load());
            }
            finally
            {
                UpdateButton();
                if (Refresher.Refreshing) Refresher.Refreshing = false;

                IsLoading = false;
            }
        }

        /// <summary>
        /// Runs the query for the current activity on a thread-pool thread and returns the rows
        /// grouped by date. The list is typed as QueryResult, which is why the click and select-all
        /// code casts with as and skips other entries.
        /// </summary>
        public static async Task<List<QueryResult>> Get()
        {
            return await Task.Run(async () =>
            {
                var activities = (from result in await Repository.Instance.Connection.QueryAsync<ActividadListado>(QueryDispatcher.ActivityToForce(ActividadActualHelper.GetCurrentActivity())) select (QueryResult)result).ToList();
                return ActivityAdapter.GroupByDate(activities);
            });
        }

        private void MarkItemClick(object sender, int position)
        {
            ItemClick(sender, position);
        }

        /// <summary>
        /// Toggles the tapped row: its id goes into or out of Selected and its mark flips, then the
        /// list and the button are redrawn. Positions holding any other item type are ignored.
        /// </summary>
        private void ItemClick(object sender, int position)
        {
            var item = Adapter.Items[position] as ActividadListado;
            if (item != null)
            {
                if (Selected.Contains(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value))
                {
                    Selected.Remove(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value);
                }
                else
                {
                    Selected.Add(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value);
                }

                item.marked = !item.marked;
                Adapter.NotifyDataSetChanged();
                UpdateButton();
            }
        }

        public void SyncButtonClick(object sender, EventArgs e)
        {
            if (Selected.Count > 0)
            {
                Cls_Utils.Confirm(this, Resource.String.txt_alert_sync, Resource.String.dialog_title_warning, Resource.String.sync_activities, OnForceSync, 
                    Android.Resource.String.Cancel, (a,b) => {}, int.MinValue, Resource.Color.new_primary);
            }
        }

        /// <summary>
        /// The loader text is the one-element string for a count of 1; otherwise it is the
        /// multiple-element string formatted with the count, for example 3. On failure, only a
        /// toast is shown and Selected is kept, so the same rows can be sent again.
        /// </summary>
        private async void OnForceSync(object sender, DialogClickEventArgs e)
        {
            var count = Selected.Count;
            var text = count == 1 ? GetString(Resource.String.one_element) : Cls_Utils.ToAppString(Resource.String.multiple_element, count);

            ShowLoader(text);

            try
            {
                var status = await SynchronizationService.Upload(Selected.ToArray());
                ViewResults(status);

                Selected = new List<int>();
                Load();

                SetResult(Result.Ok);
            }
            catch (Exception)
            {
                Cls_Utils.Toast(this, Resource.String.txt_error_force_sync);
            }
            finally
            {
                HideLoader();
            }
        }

        /// <summary>
        /// Shown only when Current.IsDebug is set; it lists the status message for each uploaded
        /// part.
        /// </summary>
        public void ViewResults(UploadStatus status)
        {
            if (Current.IsDebug)
            {
                var message = new StringBuilder();
                message.Append("::SUBIDA::\n\n");
                message.Append(string.Format("Preguntas y respuestas: {0}\n", status.Items.Message));
                message.Append(string.Format("CheckIns: {0}\n", status.CheckIns.Message));
                message.Append(string.Format("CheckOuts: {0}\n", status.CheckOut.Message));
                message.Append(string.Format("Monitor: {0}\n", status.Monitor.Message));
                message.Append(string.Format("Fotos: {0}\n\n\n", status.Photos.Message));

                Cls_Utils.SimpleAlert(this, GetString(Resource.String.sync_activities), message.ToString(), true, 
                    (a,b) =>
                   {
                   });
            }
        }

        /// <summary>
        /// In selection mode, Back hides the select-all item, unmarks every row and empties
        /// Selected instead of closing the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsSelectionMode)
            {
                Item.SetVisible(false);
                IsSelectionMode = false;
                SelectAll(false);
                UpdateButton();
            }
            else
            {
                base.OnBackPressed();
            }
        }



        /// <summary>
        /// With something selected, the button is enabled and its label carries the count, for
        /// example sync_activities formatted with 2. With nothing selected, the button is disabled
        /// and shows the plain label. Marker and Item stay null until the options menu is prepared,
        /// hence the checks.
        /// </summary>
        private void UpdateButton()
        {
            SyncButton.Enabled = (Selected.Count > 0);

            if(Selected.Count > 0)
            {
                IsSelectionMode = true;

                if (Marker != null && Item != null)
                {
                    Marker.Text = Cls_Utils.ToAppString(Resource.String.markers_menu, Selected.Count);
                    Item.SetVisible(true);
                }
                SyncButton.Text = Cls_Utils.ToAppString(Resource.String.sync_activities, Selected.Count);
            }
            else
            {
                if (Marker != null && Item != null)
                {
                    Marker.Text = Cls_Utils.ToAppString(Resource.String.markers_menu, Selected.Count);

                    if(!IsSelectionMode)
                    {
                        Item.SetVisible(false);
                    }
                }
                SyncButton.Text = GetString(Resource.String.sync_button_sync);
            }
        }

        /// <summary>
        /// Keeps the select-all item and its checkbox for UpdateButton and SelectAll. The item
        /// starts hidden and appears once something is selected, and ticking the checkbox marks or
        /// unmarks every listed row.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            Item = menu.FindItem(Resource.Id.MarkerAll);
            Marker = (CheckBox)Item.ActionView;
            Marker.Text = GetString(Resource.String.sync_button_sync);

            Marker.Click += (object sender, EventArgs e) =>
            {
                var chk = (CheckBox)sender;
                SelectAll(chk.Checked);
                UpdateButton();
            };

            Item.SetVisible(false);

            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Adds or removes every listed row's id so that Selected matches the check state without
        /// duplicates; entries that are not ActividadListado are skipped.
        /// </summary>
        private void SelectAll(bool check)
        {
            foreach (var i in Adapter.Items)
            {
                var item = i as ActividadListado;
                if (item != null)
                {
                    item.marked = check;

                    if (check && !Selected.Contains(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value))
                    {
                        Selected.Add(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value);
                    }
                    if (!check && Selected.Contains(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value))
                    {
                        Selected.Remove(item.actividad_server_id == 0 ? item.actividad_id : item.actividad_server_id.Value);
                    }
                }
            }

            Adapter.NotifyDataSetChanged();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.sync_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Selecting the menu item itself only flips its checked state; the selection itself is
        /// changed by the checkbox click handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.MarkerAll)
            {
                item.SetChecked(!item.IsChecked);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
