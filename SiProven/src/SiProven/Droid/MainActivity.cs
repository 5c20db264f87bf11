/*
 * Shows the user's activity list from the local repository, filtered by a date, a three-way status
 * filter and a task switch, and reached from a navigation drawer. OnCreate restores IsTarea,
 * Status and Current from saved state, builds the layout and calls InitializeMainScreen, which
 * wires the radio groups, refresher and date controls, checks the user's access (synchronizing
 * first if needed) and then loads the list. Load fetches rows through the static Get on a
 * background task and installs a fresh ActivityAdapter. The IsLoading flag keeps loads from
 * overlapping. Every change of date or filter calls InvalidateOptionsMenu, because the toolbar
 * menu is chosen from the role, the checked filter and Current.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.FrameWork.Helpers;
using SiProven.Droid.UI;
using SiProVen.Shared.Application;
using SiProVen.Shared.Application.Component;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProVen.Shared.Status;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using View = SiProVen.Shared.Application.Component.View;

namespace SiProven.Droid
{
    /// <summary>
    /// SingleTop reuses this instance when it is already on top of the task. StateHidden with
    /// AdjustPan keeps the keyboard closed on entry and pans the window instead of resizing it.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
    LaunchMode = LaunchMode.SingleTop,
    WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden)]
    public class MainActivity : BaseActivity
    {
        /// <summary>
        /// Each member matches one filter radio button. OnSaveInstanceState stores the member as an
        /// int (Planeada 0, NoReportada 1, Todas 2), so reordering members changes how saved states
        /// are read back.
        /// </summary>
        public enum FilterStatus
        {
            Planeada,
            NoReportada,
            Todas

        }
        private DrawerLayout DrawerLayout;
        private NavigationView NavigationView;
        private TextView DateIndicator;
        private ImageView DateButtonDown, DateButtonUp;
        private RadioGroup Switcher, Filters;
        private Android.Views.View DateContainer;

        /// <summary>
        /// The date sent to the list query. It is moved by the arrow buttons and the date picker,
        /// and each move refreshes the indicator, the menu and the list.
        /// </summary>
        public DateTime Current;

        private Adapter.ActivityAdapter Adapter;
        /// <summary>
        /// When nothing is restored, this defaults to Planeada, the enum's zero value.
        /// </summary>
        private FilterStatus Status;
        /// <summary>
        /// Chosen by the Switcher radio group. It is passed to Get and CheckInActivity and also
        /// selects the empty-list message and the add-task path.
        /// </summary>
        public bool IsTarea;

        /// <summary>
        /// Replaced on every successful Load. The adapter built from it is what OnItemClick
        /// indexes.
        /// </summary>
        private List<QueryResult> Items;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // If Play services are unavailable, only the error dialog (request code 2) is shown
            // and no layout, drawer or list is set up.
            if (IsGooglePlayServicesAvailable())
            {
                // The bundle is non-null only when the activity is being recreated. Its keys match
                // those written in OnSaveInstanceState.
                if (bundle != null)
                {
                    IsTarea = bundle.GetBoolean("SIPROVEN_ACTIVITY_ISTAREA");
                    Status = (FilterStatus)bundle.GetInt("SIPROVEN_ACTIVITY_STATUS");
                    // Current was saved in the round-trip format, which parses in any culture.
                    Current = DateTime.Parse(bundle.GetString("SIPROVEN_ACTIVITY_DATE"), null, DateTimeStyles.RoundtripKind);
                }
                SetContentView(Resource.Layout.activity_pdv);
                HomeToolbar(string.Empty);
                InitDrawer();
                SupportActionBar.SetDisplayShowTitleEnabled(false);
                Init(View.RecyclerView);
                Init(View.Refresher);
                Recycler.AddItemDecoration(new UI.DividerItemDecoration(this, Resource.Drawable.divider));
                InitializeMainScreen();
            }
            else
            {
                Android.Gms.Common.GoogleApiAvailability.Instance.ShowErrorDialogFragment(this, Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this), 2);
            }
        }

        /// <summary>
        /// The logo shows ic_logo_large when IsDayInitialized returns non-null and the pressed
        /// variant otherwise. OnResume calls this every time, so the HasOnClickListeners check
        /// makes sure only one handler is attached; without it, each resume would add another
        /// handler and one tap would open ToolsActivity several times.
        /// </summary>
        public void UpdateLogo()
        {
            var logo = FindViewById<ImageView>(Resource.Id.imgLogo);
            if (logo == null)
                return;
            logo.SetImageResource(SiProVen.Current.IsDayInitialized() != null ? Resource.Mipmap.ic_logo_large : Resource.Mipmap.ic_logo_large_pressed);
            if (!logo.HasOnClickListeners)
            {
                logo.Click += (a, b) => ToolsActivity.Open(this, FromCheckOutRequestCode);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            UpdateLogo();
            // Redraws the existing rows without querying again, so state changed in other screens
            // shows up on return.
            Adapter?.NotifyDataSetChanged();
            // An inactive user gets a dialog whose action runs KillUser and then finishes the
            // activity.
            if (AppPreferences.Instance.IsUserInactive)
            {
                ShowInactiveUserDialog((a, b) => KillUser(() => Cls_Utils.Finish(this)));
            }
        }

        /// <summary>
        /// Called through the base class once a sync finishes. It drops the loader and reloads the
        /// list.
        /// </summary>
        public override void OnSync()
        {
            HideLoader();
            Load(true);
        }

        /// <summary>
        /// An Ok result for FromCheckOutRequestCode reloads the list. A FirstUser result reopens
        /// ToolsActivity with the same request code, so its next result comes back here too.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if(resultCode == Result.Ok)
            {
                if(requestCode == FromCheckOutRequestCode)
                {
                    Load(false);
                }
            }else if(resultCode == Result.FirstUser)
            {
                ToolsActivity.Open(this, FromCheckOutRequestCode);
            }
        }

        #region [ Cierre de sesión ]

        private void LogOut()
        {
            // Cancel does nothing. Ok runs LogicalLogOut, and only its callback finishes this
            // activity and starts LoginActivity.
            Cls_Utils.Confirm(this, Resource.String.msj_AreYouSure_LogOut, Resource.String.msj_ConfirmChange, Android.Resource.String.Cancel, (a, b) => { }, Android.Resource.String.Ok,
                (a, b) => LogicalLogOut(() =>
                {
                    Cls_Utils.Finish(this);
                    Cls_Utils.StartActivity(this, new Intent(this, typeof(LoginActivity)));
                }), Resource.Mipmap.ic_close_menu, Resource.Drawable.btn_primary_solid, false);
        }
        #endregion
        /// <summary>
        /// This method is async void, so nothing awaits it. Any exception is only written to the
        /// console, and the steps after the failing one do not run.
        /// </summary>
        private async void InitializeMainScreen()
        {
            try
            {
                Switcher = FindViewById<RadioGroup>(Resource.Id.rdoSwitcherPDV);
                // Switching between the two options sets IsTarea from the checked id and reloads
                // with the current filter and date.
                Switcher.CheckedChange += (sender, e) =>
                {
                    Cls_Utils.HighLightOption(Switcher, e.CheckedId);
                    IsTarea = e.CheckedId == Resource.Id.rdoIsTarea;
                    Load(false);
                };
                Cls_Utils.HighLightOption(Switcher, IsTarea ? Resource.Id.rdoIsTarea : Resource.Id.rdoIsPDV);
                DateContainer = FindViewById(Resource.Id.cntDateFilter);
                Filters = FindViewById<RadioGroup>(Resource.Id.cntFilterPDV);
                // The schedule filter is the only one that shows the date controls.
                // InvalidateOptionsMenu is needed because SelectMenu inflates a different menu for
                // each checked filter.
                Filters.CheckedChange += (sender, e) =>
                {
                    Cls_Utils.HighLightOption(Filters, e.CheckedId);
                    switch (e.CheckedId)
                    {
                        case Resource.Id.rdoPDVsSchedule:
                            Cls_Utils.ShowAnimated(DateContainer, true);
                            UpdateDateIndicator();
                            Status = FilterStatus.Planeada;
                            break;
                        case Resource.Id.rdoUnreportedPDV:
                            Cls_Utils.ShowAnimated(DateContainer, false);
                            Status = FilterStatus.NoReportada;
                            break;
                        case Resource.Id.rdoAllPDVs:
                            Cls_Utils.ShowAnimated(DateContainer, false);
                            Status = FilterStatus.Todas;
                            break;
                    }
                    InvalidateOptionsMenu();
                    Load(false);
                };
                // Maps the restored Status to its radio id. For example, NoReportada selects
                // rdoUnreportedPDV, and anything other than Planeada or NoReportada selects
                // rdoAllPDVs.
                Cls_Utils.HighLightOption(Filters, Status == FilterStatus.Planeada ? Resource.Id.rdoPDVsSchedule : Status == FilterStatus.NoReportada ? Resource.Id.rdoUnreportedPDV : Resource.Id.rdoAllPDVs);
                Refresher.Refresh += (a, b) => Load(true);
                InitDateIndicator();
                UpdateLogo();
                InvalidateOptionsMenu();
               // Awaited before the access check, so it finishes before any sync or load starts.
               await ActividadActualHelper.CheckPreviousVersionsAlreadyStart();
                if (SiProVen.Current.IsDayInitialized() == null)
                {
                    // A user without access gets a loader, generated access and a full sync whose
                    // result arrives in OnDownLoad, which then loads the list. A user with access
                    // loads directly.
                    if (!await AccesosHelper.CurrentUserHasAccess()) {
                        RunOnUiThread(() => ShowLoader(Resource.String.Msj_Load_Data));
                        await AccesosHelper.GenerateAccessForPreviousUser();
                        SynchronizationService.Synchronize(this, true, OnDownLoad);
                    }
                    else
                        Load(true);
                }
                else
                {
                    if (!await AccesosHelper.CurrentUserHasAccess())
                    {
                        RunOnUiThread(() => ShowLoader(Resource.String.Msj_Load_Data));
                        await AccesosHelper.GenerateAccessForPreviousUser();
                        SynchronizationService.Synchronize(this, true, OnDownLoad);
                    }
                    else
                        Load(true);
                }
             // Runs after the access branch has returned, including after Synchronize has been
             // called.
             await CompleteActivitiesSecureCheck();
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);                
            }
        }

        /// <summary>
        /// In one transaction, sets completed to 1 on every Actividad whose autorizada equals the
        /// FORZADA value or 1. Each matching row is updated one by one, even if it is already
        /// completed.
        /// </summary>
        public async Task CompleteActivitiesSecureCheck()
        {
            await Repository.Instance.Connection.RunInTransactionAsync(connection =>
            {
                connection.Table<Actividad>()
                .Where(v => v.autorizada == (int)Finalizada.FORZADA || v.autorizada == 1  ).ToList()
                .ForEach(activity =>
                {
                    activity.completed = 1;
                    connection.Update(activity);
                });
            });
        }

        public void OnDownLoad(SynchronizationStatus status)
        {
            // The work is posted to the UI thread because it hides the loader and writes to views.
            RunOnUiThread(() =>
            {
                HideLoader();
                // On success, the drawer header is refreshed from Cls_Login and the list is
                // reloaded. On failure, the user is treated as inactive and the activity ends
                // after KillUser.
                if (status.User.IsSuccess)
                {
                    UpdateProfile();
                    Load(true);
                }
                else
                {
                    ShowInactiveUserDialog((a, b) => KillUser(() => Cls_Utils.Finish(this)));
                }
            });
        }

        /// <summary>
        /// A call made while another load is running returns at once and is not queued, so a date
        /// or filter change during a pending query keeps the earlier result until the next load.
        /// </summary>
        public async void Load(bool withCleaner = false)
        {
            if (IsLoading)
                return;
            IsLoading = true;
            Show(View.Progress);
            try
            {
                Items = await Get(Current, Status, IsTarea);
                if (Items != null && Items.Count > 0)
                {
                    // A new adapter is built on each load, and the click handler is attached to
                    // that new instance rather than to the old one.
                    Adapter = new Adapter.ActivityAdapter(this, Items, false);
                    Adapter.ItemClick += OnItemClick;
                    Recycler.SetAdapter(Adapter);
                    Show(View.Content);
                }
                else
                {
                    // An empty result shows a message chosen by IsTarea and a refresh action that
                    // calls Load again.
                    Empty(IsTarea ? Resource.String.Title_Empty_Pdv_Task : Resource.String.Title_Empty_Pdv, Resource.String.Msj_Refresh, Alert.Info, (sender, e) => Load());
                }
            }
            catch
            {
                // Any exception from the query shows the error state with the same retry action.
                Empty(Resource.String.Title_Error_Tasks, Resource.String.Msj_Refresh, Alert.Error, (sender, e) => Load());
            }
            finally
            {
                // This runs on success, on an empty result and on error, so the refresh spinner
                // always stops and later loads are not blocked.
                if (Refresher.Refreshing)
                    Refresher.Refreshing = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Runs the query on a thread-pool task. The fourth query argument is always -1 here.
        /// </summary>
        public static async Task<List<QueryResult>> Get(DateTime pDate, FilterStatus pStatus, bool? pIsTarea)
        {
            return await Task.Run(async () =>
            {
                var items = await Repository.Instance.Connection.QueryAsync<ActividadListado>(QueryDispatcher.ActivityTaskList(pDate, pStatus, pIsTarea, -1));
                // Flags the row whose actividad_id equals GetCurrentActivity, which is called once
                // per row.
                items.ForEach(act => act.current = act.actividad_id == ActividadActualHelper.GetCurrentActivity());
                // The Todas filter returns the flat list. Planeada and NoReportada pass through
                // ActivityAdapter.GroupByDate. The final empty list is reached only for an int
                // cast to an undefined enum value.
                switch (pStatus)
                {
                    case FilterStatus.Todas:
                        return items.Cast<QueryResult>().ToList();
                    case FilterStatus.Planeada:
                    case FilterStatus.NoReportada:
                        return ActivityAdapter.GroupByDate(items.Cast<QueryResult>().ToList());
                }
                return new List<QueryResult>();
            });
        }

        private void OnItemClick(object sender, int position)
        {
            var item = Adapter.Items[position];
            // Only ActividadListado entries open CheckInActivity. Other QueryResult entries in the
            // adapter do nothing when clicked.
            if (item is ActividadListado)
            {
                if (ActividadActualHelper.GetCurrentActivity() != -1)
                    CheckInActivity.Open(this, (item as ActividadListado).actividad_id, IsTarea);
                else
                    CheckInActivity.Open(this, (item as ActividadListado).actividad_id, IsTarea);
            }
        }

        #region Manejo de menu Drawer
        public void InitDrawer()
        {
            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.cntMainPDV);
            NavigationView = FindViewById<NavigationView>(Resource.Id.ncvMenu);
            // Each chosen item is unchecked so that no drawer entry stays highlighted. The
            // last-activity entry opens CheckInActivity only when GetCurrentActivity is not -1.
            NavigationView.NavigationItemSelected += (sender, e) =>
            {
                e.MenuItem.SetChecked(false);
                switch (e.MenuItem.ItemId)
                {
                    case Resource.Id.mnuLogOut:
                        LogOut();
                        break;
                    case Resource.Id.mnuSettings:
                        ToolsActivity.Open(this, FromCheckOutRequestCode);
                        break;
                    case Resource.Id.mnuLastActivity:
                        var current = ActividadActualHelper.GetCurrentActivity();
                        if (current != -1)
                            CheckInActivity.Open(this, current, IsTarea);
                        break;
                }
            };
            if (NavigationView.Menu != null)
            {
                var item = NavigationView.Menu.FindItem(Resource.Id.mnuAppVersion);
                // Sets the version entry's title to the localized label followed by VersionName.
                item?.SetTitle(string.Format("{0} {1}", GetString(Resource.String.Msj_Version), SiProVen.Current.VersionName));
            }
            UpdateProfile();
        }

        /// <summary>
        /// This method is async void. The second header line is role, then crew id in parentheses,
        /// then crew name, for example "label • (12) name". When FindAsync finds no Cuadrilla for
        /// that id, the name is an empty string.
        /// </summary>
        public async void UpdateProfile()
        {
            Android.Views.View header = NavigationView.GetHeaderView(0);
            TextView txtLoginUserName = header.FindViewById<TextView>(Resource.Id.tvLastName);
            TextView txtRoleAndCrew = header.FindViewById<TextView>(Resource.Id.tvUserName);
            txtLoginUserName.Text = string.Format("{0} • {1}", Cls_Login.RealName, Cls_Login.UserName);
            int cuadrilla_id = Cls_Login.CuadrillaId;
            var cuadrilla = await Repository.Instance.Connection.FindAsync<Cuadrilla>(c => c.cuadrilla_id == cuadrilla_id);
            txtRoleAndCrew.Text = string.Format("{0} • ({1}) {2}", GetString(Cls_Login.IsSupervisor ? Resource.String.Menu_Supervisor : Resource.String.Menu_Users), Cls_Login.CuadrillaId, cuadrilla != null ? cuadrilla.nombre : string.Empty);
            ImageView profile_photo = header.FindViewById<ImageView>(Resource.Id.imgUser);
            // Loads a supervisor or person icon and crops it to a circle in the header image.
            Glide.With(this).Load(Cls_Login.IsSupervisor ? Resource.Mipmap.Boss : Resource.Mipmap.Person)
                    .Apply(RequestOptions.CircleCropTransform())
                    .Into(profile_photo);
        }
        #endregion

        /// <summary>
        /// Enables or disables the date arrows, the date text and every child of both radio groups
        /// together.
        /// </summary>
        public void Controls(bool enable)
        {
            DateButtonDown.Enabled = enable;
            DateButtonUp.Enabled = enable;
            DateIndicator.Enabled = enable;
            for (int i = 0; i < Switcher.ChildCount; i++)
            {
                Switcher.GetChildAt(i).Enabled = enable;
            }
            for (int i = 0; i < Filters.ChildCount; i++)
            {
                Filters.GetChildAt(i).Enabled = enable;
            }
        }

        #region Manejo del indicador de fecha
        public void InitDateIndicator()
        {
            DateButtonDown = FindViewById<ImageView>(Resource.Id.btnSubDate);
            // Each arrow moves Current by exactly one day, keeping the time of day, and then
            // refreshes the indicator, the menu and the list.
            DateButtonDown.Click += (sender, e) =>
            {
                Current = Current.AddDays(-1);
                UpdateDateIndicator();
                InvalidateOptionsMenu();
                Load(false);
            };
            DateButtonUp = FindViewById<ImageView>(Resource.Id.btnAddDate);
            DateButtonUp.Click += (sender, e) =>
            {
                Current = Current.AddDays(1);
                UpdateDateIndicator();
                InvalidateOptionsMenu();
                Load(false);
            };
            // Current is set to the date part of SiProVen.Position.Date, so the time of day is
            // midnight.
            Current = SiProVen.Position.Date;
            UpdateDateIndicator();
        }

        public void UpdateDateIndicator()
        {
            if (DateIndicator == null)
                DateIndicator = FindViewById<TextView>(Resource.Id.tvCurrentDate);
            // Formats the date as day/month/year and removes any dots from the formatted text.
            DateIndicator.Text = Current.ToString("dd/MM/yyyy").Replace(".", string.Empty);
            try
            {
                DateIndicator.Invalidate();
            }
            catch { }
            // Writes Current to preferences using the default ToString format under the same key
            // name used in the instance-state bundle.
            AppPreferences.Instance.Editor.PutString("SIPROVEN_ACTIVITY_DATE", Current.ToString()).Apply();
            // UpdateDateIndicator runs on every date change, so this check keeps the picker
            // handler from being attached more than once.
            if (!DateIndicator.HasOnClickListeners)
            {
                DateIndicator.Click += (sender, e) =>
                {
                    FrameWork.DatePicker.NewInstance(Resource.String.Date_Title, time => 
                    {
                        var pickedDate = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
                        // Picking the same calendar day does nothing. Picking a different day
                        // stores the picked time too and reloads.
                        if (Current.Date != pickedDate.Date) {
                            Current = pickedDate;
                            UpdateDateIndicator();
                            InvalidateOptionsMenu();
                            Load(false);
                        }
                    }).Show(SupportFragmentManager, FrameWork.DatePicker.DatePickerTag);
                };

            }
        }
        #endregion

        #region Opciones (menu de busqueda)
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Clears the toolbar's existing items first, so rebuilding the menu after
            // InvalidateOptionsMenu does not stack duplicate items.
            if (ToolBar != null && ToolBar.Menu != null)
                ToolBar.Menu.Clear();
            // Supervisors always get the empty menu, so only non-supervisors get the menu chosen
            // by the filter and the search box.
            if (Cls_Login.IsSupervisor)
            {
                MenuInflater.Inflate(Resource.Menu.menu_empty, menu);
            }
            else
            {
                SelectMenu(menu);
                var searchItem = menu.FindItem(Resource.Id.action_search);
                if (searchItem != null)
                {
                    GKSearchView searchView = (GKSearchView)searchItem.ActionView;
                    InitFilterText(searchView);
                }
            }
            return true;
        }

        private void InitFilterText(GKSearchView searchView)
        {
            if (searchView != null)
            {
                // Every keystroke scrolls back to the top and filters the current adapter. If no
                // adapter has been loaded yet, the text is ignored.
                searchView.QueryTextChange += (sender, e) =>
                {
                    Recycler.ScrollToPosition(0);
                    Adapter?.Filter.InvokeFilter(e.NewText);
                };
                searchView.QueryTextSubmit += (object sender, Android.Support.V7.Widget.SearchView.QueryTextSubmitEventArgs e) => Adapter?.Filter.InvokeFilter(e.Query);
                searchView.AdjustForToolbar();
                // With the schedule filter checked, the hint includes Current in day/month/year
                // form. Otherwise it shows the general search hint.
                searchView.QueryHint = Filters.CheckedRadioButtonId == Resource.Id.rdoPDVsSchedule ? Cls_Utils.ToAppString(Resource.String.Search_Hint_Date, Current.ParseTo<string>("dd/MM/yyyy")) : GetString(Resource.String.msj_msj_search_hint);
            }
        }

        public void SelectMenu(IMenu menu)
        {
            if (Filters != null)
            {
                switch (Filters.CheckedRadioButtonId)
                {
                    case Resource.Id.rdoPDVsSchedule:
                        // The schedule filter shows the empty menu for today's date and the search
                        // menu for any other day. If Filters is still null, nothing is inflated.
                        if (Current.Date == DateTime.Now.Date)
                            MenuInflater.Inflate(Resource.Menu.menu_empty, menu);
                        else
                            MenuInflater.Inflate(Resource.Menu.menu_search, menu);
                        break;
                    case Resource.Id.rdoUnreportedPDV:
                        MenuInflater.Inflate(Resource.Menu.menu_unreported, menu);
                        break;
                    case Resource.Id.rdoAllPDVs:
                    default:
                        MenuInflater.Inflate(Resource.Menu.menu_search, menu);
                        break;
                }
            }
        }
        #endregion

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("SIPROVEN_ACTIVITY_ISTAREA", IsTarea);
            outState.PutInt("SIPROVEN_ACTIVITY_STATUS", (int)Status);
            // The date is saved in round-trip "o" format and the filter as its int value. Both are
            // read back in OnCreate.
            outState.PutString("SIPROVEN_ACTIVITY_DATE", Current.ToString("o"));
        }

        public override void OnBackPressed()
        {
            // When the drawer is open, Back closes it instead of leaving the activity.
            if (DrawerLayout != null && DrawerLayout.IsDrawerOpen(GravityCompat.Start))
                DrawerLayout.CloseDrawers();
            else
                base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    DrawerLayout.OpenDrawer(GravityCompat.Start);
                    return true;

                // A non-supervisor can open PDVList only after the day has been initialized;
                // otherwise a dialog offers to open ToolsActivity. A supervisor in task mode opens
                // NewTarea for a result, and an Ok result reloads the list through
                // OnActivityResult. A supervisor outside task mode follows the same day-started
                // rule as a non-supervisor.
                case Resource.Id.mnuAddTask:
                    var dayInitialized = SiProVen.Current.IsDayInitialized();
                    if (!Cls_Login.IsSupervisor)
                    {
                        if (dayInitialized != null)
                            PDVList.Open(this, false);
                        else
                            ShowStartDayDialog(Resource.String.Msj_Day_Started_Not_Reached, Resource.String.Msj_Not_Start_Day, (a, b) => ToolsActivity.Open(this, FromCheckOutRequestCode));
                    }
                    else {
                        if (IsTarea)
                            Cls_Utils.StartActivityForResult(this, new Intent(this, typeof(NewTarea)), FromCheckOutRequestCode);
                        else
                        {
                            if (dayInitialized != null)
                                PDVList.Open(this, false);
                            else
                                ShowStartDayDialog(Resource.String.Msj_Day_Started_Not_Reached, Resource.String.Msj_Not_Start_Day, (a, b) => ToolsActivity.Open(this, FromCheckOutRequestCode));
                        }
                    }
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
