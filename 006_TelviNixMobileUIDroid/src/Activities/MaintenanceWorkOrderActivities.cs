using Android.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The work order's first step: a trip and one of its maintenance orders, or an order scanned
    /// or entered by hand (the menu's Enter order).
    /// </summary>
    [Activity]
    public class MaintenanceWorkOrderSelectTripOrderActivity : BaseSelectTripOrderActivity<MaintenanceOrder>, IMaintenanceWorkOrderSelectTripOrderAdapter
    {
        private Func<Task> manuallyEnterOrder;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MaintenanceWorkOrderSelectTripOrderController.Create(this);
        }

        public Func<Task> ManuallyEnterOrder
        {
            set
            {
                manuallyEnterOrder = value;
                InvalidateOptionsMenu();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (manuallyEnterOrder != null)
            {
                menu.Add(0, Resource.String.work_order_enter_order, 0, Resources.GetString(Resource.String.work_order_enter_order));
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId != Resource.String.work_order_enter_order)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = manuallyEnterOrder.SafeInvokeAsync();
            return true;
        }
    }

    /// <summary>
    /// The work order's enter-assets step: the order's lines, scanning and keying in the assets
    /// serviced for the selected service lines, and the menu's service items, hard goods, notes,
    /// photos and completing the order.
    /// </summary>
    [Activity]
    public class MaintenanceWorkOrderEnterAssetsActivity : BaseOptionsMenuActivity, IMaintenanceWorkOrderEnterAssetsAdapter
    {
        private Func<Task> scan;
        private Func<Task> keyIn;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_work_order_enter_assets);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.work_order_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.work_order_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            MaintenanceWorkOrderEnterAssetsController.Create(this);
        }

        public IMaintenanceWorkOrderAssetGridComponentAdapter AssetGridComponent => FindViewById<MaintenanceWorkOrderAssetGridComponent>(Resource.Id.work_order_grid);

        public Func<Task> AddServiceLineItem { set => SetMenuItem(Resource.String.work_order_add_service_item, value); }

        public Func<Task> AddHardGoodLineItem { set => SetMenuItem(Resource.String.work_order_add_hard_good, value); }

        public Func<Task> AddNote { set => SetMenuItem(Resource.String.work_order_add_note, value); }

        public Func<Task> ViewOrderNotes { set => SetMenuItem(Resource.String.work_order_order_notes, value); }

        public Func<Task> AddNewAsset { set => SetMenuItem(Resource.String.work_order_add_new_asset, value); }

        public Func<Task> OpenPhotoGallery { set => SetMenuItem(Resource.String.work_order_photos, value); }

        public Func<Task> CompleteOrder { set => SetMenuItem(Resource.String.work_order_complete_order, value); }

        public Func<Task> KeyIn
        {
            set
            {
                keyIn = value;
                FindViewById(Resource.Id.work_order_key_in).SetVisibility(value != null);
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

        public string LastAddedAssetIdentifier { set => FindViewById<TextView>(Resource.Id.work_order_last_added).SetTextAndVisibility(value); }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.work_order_warning).SetTextAndVisibility(value); }
    }

    /// <summary>
    /// The work order's confirmation: the customer and order, the lines with what was done, and the
    /// signer's name and signature where the device config asks for them.
    /// </summary>
    [Activity]
    public class MaintenanceWorkOrderConfirmActivity : BaseActionActivity, IMaintenanceWorkOrderConfirmAdapter, IOrderReviewSummaryComponentAdapter
    {
        private Func<Task> completeOrder;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_work_order_confirm);
            SetupActionBar(true);
            FindViewById<EditText>(Resource.Id.work_order_confirm_signers_name).Hint = LocalizableStrings.SignerName;
            MaintenanceWorkOrderConfirmController.Create(this);
        }

        public bool ShowSignatureControls { set => FindViewById(Resource.Id.work_order_confirm_signature).SetVisibility(value); }

        public bool ShowSignerNameRequired { set => FindViewById(Resource.Id.work_order_confirm_signers_name_required).SetVisibility(value); }

        public Input<string> SignersName { set => BindInput(FindViewById<EditText>(Resource.Id.work_order_confirm_signers_name), value); }

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.work_order_confirm_signature_box);

        public IOrderReviewSummaryComponentAdapter SummaryComponent => this;

        public IMaintenanceWorkOrderAssetGridComponentAdapter AssetGridComponent => FindViewById<MaintenanceWorkOrderAssetGridComponent>(Resource.Id.work_order_grid);

        /// <summary>The menu's Complete order: saves the work and completes the order.</summary>
        public Func<Task> CompleteOrder
        {
            set
            {
                completeOrder = value;
                InvalidateOptionsMenu();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (completeOrder != null)
            {
                menu.Add(0, Resource.String.work_order_complete_order, 0, Resources.GetString(Resource.String.work_order_complete_order));
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId != Resource.String.work_order_complete_order)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = completeOrder.SafeInvokeAsync();
            return true;
        }

        public string HolderFullName
        {
            set => FindViewById<TextView>(Resource.Id.work_order_confirm_customer).Text = $"{LocalizableStrings.LabelCustomer}: {value}";
        }

        public string OrderNumber
        {
            set => FindViewById<TextView>(Resource.Id.work_order_confirm_order).Text = $"{LocalizableStrings.LabelMaintenanceOrderNumber}: {value}";
        }

        public bool ShowCustomer { set => FindViewById(Resource.Id.work_order_confirm_customer).SetVisibility(value); }
    }

    /// <summary>
    /// A service line of the work order opened from its grid: its resolution code, notes and the
    /// assets serviced for it (scanned, keyed in, or deleted from the list).
    /// </summary>
    [Activity]
    public class EditMaintenanceServiceItemActivity : BaseSecondaryWorkflowActivity, IEditMaintenanceServiceItemAdapter
    {
        public IEditMaintenanceServiceItemComponentAdapter EditMaintenanceServiceItemComponent => FindViewById<EditMaintenanceServiceItemComponent>(Resource.Id.editMaintenanceServiceItemComponent);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_add_new_maintenance_service_item);
            AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            EditMaintenanceServiceItemController.Create(this);
        }
    }

    /// <summary>
    /// The custom asset info that the work order's service items ask of all their assets.
    /// </summary>
    [Activity]
    public class MaintenanceEnterCustomAssetInfoActivity : BaseActionActivity, IMaintenanceEnterCustomAssetInfoAdapter
    {
        private CustomAssetInfoFieldRenderer renderer;

        private LinearLayout Fields => FindViewById<LinearLayout>(Resource.Id.maintenance_custom_asset_info_fields);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_enter_custom_asset_info);
            SetupActionBar(true);
            renderer = new CustomAssetInfoFieldRenderer(this, Fields);
            MaintenanceEnterCustomAssetInfoController.Create(this);
        }

        public IEnumerable<CustomAssetInfoField> CustomAssetInfoFields
        {
            set
            {
                Fields.RemoveAllViews();
                foreach (var customAssetInfoField in value)
                {
                    renderer.Render(customAssetInfoField);
                }
            }
        }
    }

    /// <summary>
    /// A work order's hard good line: the quantity used (typed or counted up and down) and notes.
    /// </summary>
    [Activity]
    public class MaintenanceWorkOrderEnterQuantityActivity : BaseSecondaryWorkflowActivity, IMaintenanceWorkOrderEnterQuantityAdapter
    {
        private Action increment;
        private Action decrement;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_work_order_enter_quantity);
            FindViewById<EditText>(Resource.Id.work_order_quantity_notes).Hint = LocalizableStrings.LabelNotes;
            FindViewById<Button>(Resource.Id.work_order_quantity_increment).Click += (_, _) => increment?.Invoke();
            FindViewById<Button>(Resource.Id.work_order_quantity_decrement).Click += (_, _) => decrement?.Invoke();
            MaintenanceWorkOrderEnterQuantityController.Create(this);
        }

        private void SetText(int id, string text) => FindViewById<TextView>(id).SetTextAndVisibility(text);

        public string WarningMessage { set => SetText(Resource.Id.work_order_quantity_warning, value); }

        public string ItemName { set => SetText(Resource.Id.work_order_quantity_item_name, value); }

        public string ItemDescription { set => SetText(Resource.Id.work_order_quantity_item_description, value); }

        public Input<string> Notes { set => BindInput(FindViewById<EditText>(Resource.Id.work_order_quantity_notes), value); }

        public string ItemComments { set => SetText(Resource.Id.work_order_quantity_item_comments, value); }

        public string BillingCode { set => SetText(Resource.Id.work_order_quantity_billing_code, value); }

        public int MaxShipLength
        {
            set => FindViewById<EditText>(Resource.Id.work_order_quantity_actual).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public string OrderedShipQuantity { set => SetText(Resource.Id.work_order_quantity_ordered, value); }

        public Input<string> ActualShipQuantity { set => BindInput(FindViewById<EditText>(Resource.Id.work_order_quantity_actual), value); }

        public Action IncrementShip { set => increment = value; }

        public Action DecrementShip { set => decrement = value; }

        public bool ShowPrimary { set => FindViewById(Resource.Id.work_order_quantity_primary).SetVisibility(value); }

        public bool EnablePrimary
        {
            set
            {
                FindViewById(Resource.Id.work_order_quantity_actual).Enabled = value;
                FindViewById(Resource.Id.work_order_quantity_increment).Enabled = value;
                FindViewById(Resource.Id.work_order_quantity_decrement).Enabled = value;
            }
        }

        public string Instruction { set => SetText(Resource.Id.work_order_quantity_instruction, value); }
    }

    /// <summary>
    /// A work order entered by hand (the work order's Enter order): customer, work order number,
    /// trip, purchase order and notes; Done hands it to the work order.
    /// </summary>
    [Activity]
    public class MaintenanceEnterOrderInfoActivity : BaseModalActivity, IMaintenanceEnterOrderInfoAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.maintenance_enter_order_info);
            MaintenanceEnterOrderInfoController.Create(this, GetData<MaintenanceWorkOrderInfo>());
        }

        public IMaintenanceOrderInfoComponentAdapter MaintenanceInfoComponent => FindViewById<MaintenanceOrderInfoComponent>(Resource.Id.maintenance_enter_order_info);
    }

    /// <summary>
    /// The fill work orders by priority, for the product code chosen in the search row.
    /// </summary>
    [Activity]
    public class ReviewWorkOrderPrioritiesActivity : BaseActionActivity, IReviewWorkOrderPrioritiesAdapter
    {
        private Func<Task> refreshWorkOrders;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_work_order_priorities);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.work_order_priorities_refresh).Click += async (_, _) => await refreshWorkOrders.SafeInvokeAsync();
            ReviewWorkOrderPrioritiesController.Create(this);
        }

        public ISearchableRowComponentAdapter ProductCodeSearch => FindViewById<SearchableRowComponent>(Resource.Id.work_order_priorities_product_code);

        public List<WorkOrderInfo> WorkOrders
        {
            set => FindViewById<ListView>(Resource.Id.work_order_priorities_list).Adapter = new StringAdapter(this, (value ?? []).Select(w =>
                string.Join(" | ", new[] { w.WorkOrderNumber, w.ProductCodeName, $"{w.FilledQuantity} / {w.OrderedQuantity}", w.LotNumber }.Where(t => t.HasValue()))).ToList());
        }

        public bool ShowControls
        {
            set
            {
                FindViewById(Resource.Id.work_order_priorities_product_code).SetVisibility(value);
                FindViewById(Resource.Id.work_order_priorities_refresh).SetVisibility(value);
            }
        }

        public Func<Task> RefreshWorkOrders { set => refreshWorkOrders = value; }
    }

    /// <summary>
    /// A service item's details (resolution code, serial number, notes) where a step names the
    /// plain EnterServiceItemDetails view: the delivery's service item screen with its controller.
    /// </summary>
    [Activity]
    public class EnterServiceItemDetailsActivity : EnterDeliveryServiceItemDetailsActivity, IEnterServiceItemDetailsAdapter
    {
        protected override void CreateController() => EnterServiceItemDetailsController.Create(this);
    }
}
