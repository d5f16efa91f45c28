using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The rack fill's work orders for the asset family: tapping a row selects or deselects it (a
    /// selection the controller refuses is undone), No work order clears the selection, and a scan
    /// picks an order by its number.
    /// </summary>
    [Activity]
    public class SelectWorkOrderActivity : BaseActionActivity, ISelectWorkOrderAdapter
    {
        private List<WorkOrderInfo> workOrders = new List<WorkOrderInfo>();
        private Action onSelectionChanged;
        private Func<WorkOrderInfo, Task<bool>> isInvalidSelection;
        private Action cancelSelect;
        private Func<Task> scan;

        private ListView List => FindViewById<ListView>(Resource.Id.work_order_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_work_order);

            List.ItemClick += async (_, args) => await RowTapped(args.Position);
            var none = FindViewById<Button>(Resource.Id.work_order_none);
            none.Text = LocalizableStrings.NoWorkOrder;
            none.Click += (_, _) => cancelSelect?.Invoke();
            var scanButton = FindViewById<Button>(Resource.Id.work_order_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();

            SelectWorkOrderController.Create(this);
        }

        /// <summary>
        /// A newly checked order is asked about first; one the controller refuses is unchecked again.
        /// </summary>
        private async Task RowTapped(int position)
        {
            var workOrder = workOrders[position];
            if (List.IsItemChecked(position) && isInvalidSelection != null && await isInvalidSelection(workOrder))
            {
                List.SetItemChecked(position, false);
                List.InvalidateViews();
                return;
            }

            onSelectionChanged?.Invoke();
        }

        public string AssetFamilyName
        {
            set => FindViewById<TextView>(Resource.Id.work_order_asset_family).Text = value;
        }

        public List<WorkOrderInfo> WorkOrders
        {
            set
            {
                workOrders = value ?? new List<WorkOrderInfo>();
                List.Adapter = new StringAdapter(this, workOrders.Select(Describe).ToList());
            }
        }

        public List<WorkOrderInfo> SelectedWorkOrders
        {
            get => workOrders.Where((_, position) => List.IsItemChecked(position)).ToList();
            set
            {
                List.ClearChoices();
                for (var position = 0; position < workOrders.Count; position++)
                {
                    List.SetItemChecked(position, value?.Any(selected => selected.Id == workOrders[position].Id) == true);
                }

                List.InvalidateViews();
            }
        }

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        public Func<WorkOrderInfo, Task<bool>> IsInvalidSelection
        {
            set => isInvalidSelection = value;
        }

        public Action CancelSelect
        {
            set
            {
                cancelSelect = value;
                FindViewById(Resource.Id.work_order_none).SetVisibility(value != null);
            }
        }

        public Func<Task> Scan
        {
            set
            {
                scan = value;
                FindViewById(Resource.Id.work_order_scan).SetVisibility(value != null);
            }
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.work_order_warning).SetTextAndVisibility(value);
        }

        public bool ShowWorkOrderHeader
        {
            set => FindViewById(Resource.Id.work_order_header).SetVisibility(value);
        }

        private static string Describe(WorkOrderInfo workOrder) =>
            string.Join(" | ", new[] { workOrder.WorkOrderNumber, workOrder.ProductCodeName, $"{workOrder.FilledQuantity} / {workOrder.OrderedQuantity}", workOrder.LotNumber }.Where(t => t.HasValue()));
    }
}
