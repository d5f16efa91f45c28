using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Standard maintenance's first step where maintenance at the customer is enabled: one row a
    /// maintenance type (in house, at the customer), and for the customer its search row and a scan.
    /// </summary>
    [Activity]
    public class SelectMaintenanceTypeActivity : BaseActionActivity, ISelectMaintenanceTypeAdapter
    {
        private List<MaintenanceActionType> types = new List<MaintenanceActionType>();
        private Func<MaintenanceActionType, Task> maintenanceActionSelected;
        private Func<Task> scanCustomer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_maintenance_type);
            SetupActionBar(true);
            TypeList.ItemClick += async (_, args) => await maintenanceActionSelected.SafeInvokeAsync(types[args.Position]);
            var scanButton = FindViewById<Button>(Resource.Id.maintenance_type_scan_customer);
            scanButton.Text = Localization.LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scanCustomer.SafeInvokeAsync();
            SelectMaintenanceTypeController.Create(this);
        }

        private ListView TypeList => FindViewById<ListView>(Resource.Id.maintenance_type_list);

        public IEnumerable<(MaintenanceActionType, string maintenanceName)> MaintenanceActions
        {
            set
            {
                types = value.Select(a => a.Item1).ToList();
                TypeList.Adapter = new StringAdapter(this, value.Select(a => a.maintenanceName).ToList());
            }
        }

        public MaintenanceActionType SelectedMaintenanceAction
        {
            set
            {
                TypeList.ClearChoices();
                if (types.Contains(value))
                {
                    TypeList.SetItemChecked(types.IndexOf(value), true);
                }
            }
        }

        public ISearchableRowComponentAdapter CustomerSearch => FindViewById<SearchableRowComponent>(Resource.Id.maintenance_type_customer);

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.maintenance_type_warning).SetTextAndVisibility(value);
        }

        public bool CustomerVisible
        {
            set
            {
                FindViewById(Resource.Id.maintenance_type_customer).SetVisibility(value);
                FindViewById(Resource.Id.maintenance_type_scan_customer).SetVisibility(value);
            }
        }

        public Func<MaintenanceActionType, Task> OnMaintenanceActionSelected
        {
            set => maintenanceActionSelected = value;
        }

        public Func<Task> ScanCustomer
        {
            set => scanCustomer = value;
        }
    }

    /// <summary>
    /// Standard maintenance's enter-assets step: the shared enter-assets screen with the
    /// maintenance controller's own menu items (key fields, add new) in the options menu.
    /// </summary>
    [Activity]
    public class MaintenanceEnterAssetsActivity : EnterAssetsActivity, IMaintenanceEnterAssetsAdapter
    {
        /// <summary>
        /// The first id of the conditional menu items, clear of the component's.
        /// </summary>
        private const int ConditionalMenuItemId = 100;

        private readonly List<ConditionalMenuItem> conditionalMenuItems = new List<ConditionalMenuItem>();

        protected override void CreateController() => MaintenanceEnterAssetsController.Create(this);

        public void AddConditionalMenuItem(ConditionalMenuItem menuItem)
        {
            conditionalMenuItems.Add(menuItem);
            InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (var i = 0; i < conditionalMenuItems.Count; i++)
            {
                menu.Add(0, ConditionalMenuItemId + i, 0, conditionalMenuItems[i].Label)
                    .SetEnabled(conditionalMenuItems[i].ShouldEnableMenuItem?.Invoke() ?? true);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var index = item.ItemId - ConditionalMenuItemId;
            if (index < 0 || index >= conditionalMenuItems.Count)
            {
                return base.OnOptionsItemSelected(item);
            }

            conditionalMenuItems[index].MenuAction?.Invoke();
            return true;
        }
    }

    /// <summary>
    /// Maintenance's last step: the summary of the assets, where they are serviced, the service
    /// steps chosen and the new product codes.
    /// </summary>
    [Activity]
    public class MaintenanceConfirmationActivity : BaseActionActivity, IMaintenanceConfirmationAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.action_summary);
            MaintenanceConfirmationController.Create(this);
        }

        public List<ActionSummaryItem> SummaryData
        {
            set => FindViewById<ListView>(Resource.Id.summary_list).Adapter = new ActionSummaryAdapter(this, value);
        }
    }

    /// <summary>
    /// Maintenance intake's last step: the customer the asset comes from (its search row) and notes.
    /// </summary>
    [Activity]
    public class MaintenanceIntakeDetailsActivity : BaseActionActivity, IMaintenanceIntakeDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_intake_details);
            SetupActionBar(true);
            MaintenanceIntakeDetailsController.Create(this);
        }

        public ISearchableRowComponentAdapter HolderSearch => FindViewById<SearchableRowComponent>(Resource.Id.maintenance_intake_customer);

        public string NotesLabel
        {
            set => FindViewById<TextView>(Resource.Id.maintenance_intake_notes_label).Text = value;
        }

        public Input<string> Notes
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.maintenance_intake_notes), value);
        }
    }
}
