using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The rack fill's enter-assets step with work orders: one line per chosen work order (its product
    /// code and how much of it is filled) and one per product code filled without a work order; a line
    /// opens its assets.
    /// </summary>
    [Activity]
    public class FillWithWorkOrderEnterAssetsActivity : BaseEnterExpectedAssetsActivity, IFillWithWorkOrderEnterAssetsAdapter
    {
        private List<IExpectedAssetsLineItem> lineItems = new List<IExpectedAssetsLineItem>();

        protected override ListView Lines => FindViewById<ListView>(Resource.Id.fill_work_order_lines);

        protected override int SummaryRowsId => Resource.Id.fill_work_order_rows;

        protected override int QuantityDescriptionId => Resource.Id.fill_work_order_quantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.fill_work_order_enter_assets);
            SetupActionBar(true);
            SetupEntryButtons(Resource.Id.fill_work_order_scan, Resource.Id.fill_work_order_key_in);
            Lines.ItemClick += async (_, args) => await (lineItemSelected?.Invoke(lineItems[args.Position]) ?? Task.CompletedTask);

            FillWithWorkOrderEnterAssetsController.Create(this);
        }

        public IEnterExpectedAssetsComponentAdapter EnterExpectedAssetsComponent => this;

        public override List<IExpectedAssetsLineItem> LineItems
        {
            set
            {
                lineItems = value ?? new List<IExpectedAssetsLineItem>();
                var texts = lineItems.OfType<WorkOrderLineItem>().Select(Describe).ToList();
                RunOnUiThread(() => Lines.Adapter = new StringAdapter(this, texts));
            }
        }

        /// <summary>
        /// A work order's line shows how much of it is filled; a line without one, how many this fill holds.
        /// </summary>
        private static string Describe(WorkOrderLineItem lineItem) =>
            string.Join(" | ", lineItem.ProductCode.Name, lineItem.WorkOrderNumber,
                lineItem.IsWorkOrderLineItem ? lineItem.TotalQuantitySummary : lineItem.CurrentActionQuantity.ToCultureString());
    }

    /// <summary>
    /// The assets of one line of a fill with work orders: the line's product code, what is filled of
    /// what is ordered, the filled items (selected ones are removed through the context menu) and the
    /// line's not scanned quantity.
    /// </summary>
    [Activity]
    public class ReviewWorkOrderAssetsActivity : BaseModalActivity, IReviewWorkOrderAssetsAdapter, IEditNotScannedQuantityComponentAdapter
    {
        private readonly EnteredItemAdapter listAdapter = new EnteredItemAdapter { ShowSections = false };
        private List<IEnteredItem> enteredItems = new List<IEnteredItem>();
        private Action increment;
        private Action decrement;

        private TextView Text(int id) => FindViewById<TextView>(id);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_work_order_assets);
            var list = FindViewById<RecyclerView>(Resource.Id.review_work_order_assets_list);
            list.SetLayoutManager(new LinearLayoutManager(this));
            list.SetAdapter(listAdapter);
            Text(Resource.Id.review_work_order_assets_not_scanned_label).Text = LocalizableStrings.LabelNotScanned;
            FindViewById<Button>(Resource.Id.review_work_order_assets_not_scanned_more).Click += (_, _) => increment?.Invoke();
            FindViewById<Button>(Resource.Id.review_work_order_assets_not_scanned_less).Click += (_, _) => decrement?.Invoke();

            ReviewWorkOrderAssetsController.Create(this, GetData<IExpectedAssetsLineItem>());
        }

        public string WarningMessage { set => Text(Resource.Id.review_work_order_assets_warning).SetTextAndVisibility(value); }

        public bool ShowSummary { set => FindViewById(Resource.Id.review_work_order_assets_summary).SetVisibility(value); }

        public bool IsCompleted { set => FindViewById(Resource.Id.review_work_order_assets_completed).SetVisibility(value); }

        public string FilledQuantity { set => Text(Resource.Id.review_work_order_assets_filled).Text = $"{Resources.GetString(Resource.String.work_order_filled)}: {value}"; }

        public string OrderedQuantity { set => Text(Resource.Id.review_work_order_assets_ordered).Text = $"{LocalizableStrings.LabelOrdered}: {value}"; }

        public string Note { set => Text(Resource.Id.review_work_order_assets_note).SetTextAndVisibility(value); }

        public string ItemName { set => Text(Resource.Id.review_work_order_assets_item).Text = value; }

        public string ItemDescription { set => Text(Resource.Id.review_work_order_assets_description).SetTextAndVisibility(value); }

        public List<IEnteredItem> EnteredItems
        {
            get => enteredItems;
            set
            {
                enteredItems = value ?? new List<IEnteredItem>();
                listAdapter.Update(enteredItems.Select(i => new SectionModel<IEnteredItem> { Model = i }));
            }
        }

        public Action OnItemSelected { set => listAdapter.OnSelectionChanged = value; }

        public IEnumerable<IEnteredItem> SelectedItems => listAdapter.SelectedEnteredItems;

        public void DeselectAllAssets() => listAdapter.DeselectAll();

        public IContextMenuComponentAdapter ContextMenu => FindViewById<ContextMenuComponent>(Resource.Id.review_work_order_assets_context_menu);

        public EnteredItemFormatter EnteredItemFormatter
        {
            set
            {
                listAdapter.Formatter = value;
                listAdapter.NotifyDataSetChanged();
            }
        }

        public IEditNotScannedQuantityComponentAdapter EditNotScannedQuantityComponent => this;

        public int NsQuantityMaxLength { set => FindViewById<EditText>(Resource.Id.review_work_order_assets_not_scanned_quantity).SetFilters([new Android.Text.InputFilterLengthFilter(value)]); }

        public Input<string> NotScannedQuantity { set => BindInput(FindViewById<EditText>(Resource.Id.review_work_order_assets_not_scanned_quantity), value); }

        public Action IncrementNotScannedQuantity { set => increment = value; }

        public Action DecrementNotScannedQuantity { set => decrement = value; }

        public bool ShowAlertIcon { set => FindViewById(Resource.Id.review_work_order_assets_not_scanned_alert).SetVisibility(value); }
    }
}
