using System.Globalization;
using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The items of the order being created, a row per product with its ship (and return) quantity;
    /// tapping a row changes it. The ways in: camera scan (where the order is entered by asset), key
    /// in, add by product, return all; with the hardware scanner the ship or return mode is chosen here.
    /// </summary>
    [Activity]
    public class CreateOrderItemsActivity : BaseActionActivity, ICreateOrderItemsAdapter
    {
        private readonly Dictionary<int, Func<Task>> buttons = new Dictionary<int, Func<Task>>();
        private List<OrderItem> orderItems = new List<OrderItem>();
        private Func<OrderItem, Task> viewOrUpdateOrderItem;
        private MenuModes menuMode;
        private bool showReturnColumn;
        private bool showReturnAll;

        private ListView List => FindViewById<ListView>(Resource.Id.create_order_items_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.create_order_items);

            SetButton(Resource.Id.create_order_items_ship, LocalizableStrings.ButtonShip);
            SetButton(Resource.Id.create_order_items_return, LocalizableStrings.ButtonReturn);
            SetButton(Resource.Id.create_order_items_scan, LocalizableStrings.LabelScan);
            SetButton(Resource.Id.create_order_items_key_in, null);
            SetButton(Resource.Id.create_order_items_add_product, LocalizableStrings.AddByProductTitle);
            SetButton(Resource.Id.create_order_items_return_all, LocalizableStrings.ButtonReturnAll);
            List.ItemClick += async (_, args) => await (viewOrUpdateOrderItem?.Invoke(orderItems[args.Position]) ?? Task.CompletedTask);

            CreateOrderItemsController.Create(this);
        }

        private void SetButton(int id, string text)
        {
            var button = FindViewById<Button>(id);
            button.Text = text ?? button.Text;
            button.Click += async (_, _) =>
            {
                if (buttons.TryGetValue(id, out var action) && action != null)
                {
                    await action();
                }
            };
        }

        private void SetAction(int id, Func<Task> action)
        {
            buttons[id] = action;
            UpdateButtons();
        }

        /// <summary>
        /// A button shows when it has an action; the camera scan only in the asset entry's menu, return
        /// and return all only where the order takes returns.
        /// </summary>
        private void UpdateButtons()
        {
            foreach (var (id, action) in buttons)
            {
                FindViewById<Button>(id).SetVisibility(action != null
                    && (id != Resource.Id.create_order_items_scan || menuMode == MenuModes.MultipleOptions)
                    && (id != Resource.Id.create_order_items_return || showReturnColumn)
                    && (id != Resource.Id.create_order_items_return_all || showReturnAll));
            }
        }

        public List<OrderItem> OrderItems
        {
            set
            {
                orderItems = value ?? new List<OrderItem>();
                List.Adapter = new StringAdapter(this, orderItems.Select(i => showReturnColumn
                    ? $"{i.Product?.DisplayName} | {i.ShipQuantity.Normalize()} | {i.ReturnQuantity}"
                    : $"{i.Product?.DisplayName} | {i.ShipQuantity.Normalize()}").ToList());
            }
        }

        public Func<OrderItem, Task> ViewOrUpdateOrderItem
        {
            set => viewOrUpdateOrderItem = value;
        }

        public Func<Task> ReturnAllItems
        {
            set => SetAction(Resource.Id.create_order_items_return_all, value);
        }

        public Func<Task> Scan
        {
            set => SetAction(Resource.Id.create_order_items_scan, value);
        }

        public Func<Task> KeyIn
        {
            set => SetAction(Resource.Id.create_order_items_key_in, value);
        }

        public Func<Task> AddOrUpdateOrderItem
        {
            set => SetAction(Resource.Id.create_order_items_add_product, value);
        }

        public Action Ship
        {
            set => SetAction(Resource.Id.create_order_items_ship, Run(value));
        }

        public Action Return
        {
            set => SetAction(Resource.Id.create_order_items_return, Run(value));
        }

        public ShipReturnMode CurrentScanMode
        {
            set => FindViewById<TextView>(Resource.Id.create_order_items_mode).Text = value == ShipReturnMode.Return ? LocalizableStrings.ModeReturn : LocalizableStrings.ModeShip;
        }

        public bool ShowReturnAllButton
        {
            set
            {
                showReturnAll = value;
                UpdateButtons();
            }
        }

        public bool ShowReturnColumn
        {
            set
            {
                showReturnColumn = value;
                FindViewById<TextView>(Resource.Id.create_order_items_header).Text = value
                    ? $"{LocalizableStrings.LabelProduct} | {LocalizableStrings.ModeShip} | {LocalizableStrings.ModeReturn}"
                    : $"{LocalizableStrings.LabelProduct} | {LocalizableStrings.ModeShip}";
                UpdateButtons();
            }
        }

        public bool ShowTableHeader
        {
            set => FindViewById(Resource.Id.create_order_items_header).SetVisibility(value);
        }

        /// <summary>
        /// With the hardware scanner the user switches between ship and return here.
        /// </summary>
        public bool ShowHardwareScanViews
        {
            set => FindViewById(Resource.Id.create_order_items_modes).SetVisibility(value);
        }

        public MenuModes MenuMode
        {
            get => menuMode;
            set
            {
                menuMode = value;
                UpdateButtons();
            }
        }

        private static Func<Task> Run(Action action) => action == null ? null : () =>
        {
            action();
            return Task.CompletedTask;
        };
    }

    /// <summary>
    /// The camera scan of an order's items, opened over the items with them: the ship/return mode,
    /// the counts and the last added product (tapped, its quantity changes); key in and the torch.
    /// </summary>
    [Activity]
    public class CreateOrderScanActivity : BaseModalActivity, ICreateOrderScanAdapter
    {
        private static bool scannerReserved;
        private Action<ShipReturnMode> setEntryMode;
        private Func<Task> keyIn;
        private Func<Task> editQuantity;
        private Action activateTorch;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.create_order_scan);

            SetButton(Resource.Id.create_order_scan_ship, LocalizableStrings.ButtonShip).Click += (_, _) => setEntryMode?.Invoke(ShipReturnMode.Ship);
            SetButton(Resource.Id.create_order_scan_return, LocalizableStrings.ButtonReturn).Click += (_, _) => setEntryMode?.Invoke(ShipReturnMode.Return);
            FindViewById<Button>(Resource.Id.create_order_scan_torch).Click += (_, _) => activateTorch?.Invoke();
            FindViewById<Button>(Resource.Id.create_order_scan_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            FindViewById<TextView>(Resource.Id.create_order_scan_last_added).Click += async (_, _) => await editQuantity.SafeInvokeAsync();

            CreateOrderScanController.Create(this, GetData<List<OrderItem>>(), GetOptions<CreateOrderEntryOptions>());
        }

        private Button SetButton(int id, string text)
        {
            var button = FindViewById<Button>(id);
            button.Text = text;
            return button;
        }

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.create_order_scan_ship_count).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.create_order_scan_return_count).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string LastAddedDetails
        {
            set => FindViewById<TextView>(Resource.Id.create_order_scan_last_added).SetTextAndVisibility(value);
        }

        public string ErrorMessage
        {
            set => FindViewById<TextView>(Resource.Id.create_order_scan_error).SetTextAndVisibility(value);
        }

        public bool ShowAssetDetails
        {
            set => FindViewById(Resource.Id.create_order_scan_details).SetVisibility(value);
        }

        public bool ShowReturns
        {
            set
            {
                FindViewById(Resource.Id.create_order_scan_return).SetVisibility(value);
                FindViewById(Resource.Id.create_order_scan_return_count).SetVisibility(value);
            }
        }

        public ShipReturnMode EntryMode
        {
            set => FindViewById<TextView>(Resource.Id.create_order_scan_mode).Text = value == ShipReturnMode.Return ? LocalizableStrings.ModeReturn : LocalizableStrings.ModeShip;
        }

        public ShipReturnMode LastAddedAssetEntryMode { private get; set; }

        public Func<Task> EditQuantity
        {
            set => editQuantity = value;
        }

        public Action<ShipReturnMode> SetEntryMode
        {
            set => setEntryMode = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public Func<string, Task> OnSimulatedScan { get; set; }

        #region Camera

        public bool ShowTorchButton
        {
            set => FindViewById(Resource.Id.create_order_scan_torch).SetVisibility(value);
        }

        public bool IsTorchActive { private get; set; }

        public Action ActivateTorch
        {
            set => activateTorch = value;
        }

        public Action SetBarcodeScanHook { get; set; }

        /// <summary>
        /// The scan view shows the torch button only on a camera with a flash.
        /// </summary>
        public void ConfigureScanViewHook()
        {
            ShowTorchButton = PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCameraFlash);
        }

        public void SetCameraMaxZoomTo(int maxZoom)
        {
        }

        public Action<float> ZoomChange { private get; set; }

        /// <summary>
        /// The device has one camera: one scan screen at a time holds it.
        /// </summary>
        public bool TryReserveScanner
        {
            get
            {
                if (scannerReserved)
                {
                    return false;
                }

                scannerReserved = true;
                return true;
            }
        }

        public void ReleaseScanner() => scannerReserved = false;

        #endregion
    }

    /// <summary>
    /// Keys in an order's items by tag or serial number (where the order is entered by asset) or by
    /// product code, each added as a ship or a return; Done hands the items back, back drops them.
    /// </summary>
    [Activity]
    public class CreateOrderManualAssetEntryActivity : BaseModalActivity, ICreateOrderManualAssetEntryAdapter
    {
        private Func<ShipReturnMode, Task> manuallyAddAsset;
        private Func<Task> editQuantity;
        private Action toggleEntryType;
        private Action assetIdentifierChanged;

        private EditText Identifier => FindViewById<EditText>(Resource.Id.create_order_manual_identifier);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.create_order_manual_entry);

            var ship = FindViewById<Button>(Resource.Id.create_order_manual_ship);
            ship.Text = LocalizableStrings.ButtonShip;
            ship.Click += async (_, _) => await (manuallyAddAsset?.Invoke(ShipReturnMode.Ship) ?? Task.CompletedTask);
            var returned = FindViewById<Button>(Resource.Id.create_order_manual_return);
            returned.Text = LocalizableStrings.ButtonReturn;
            returned.Click += async (_, _) => await (manuallyAddAsset?.Invoke(ShipReturnMode.Return) ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.create_order_manual_toggle).Click += (_, _) => toggleEntryType?.Invoke();
            FindViewById<TextView>(Resource.Id.create_order_manual_last_added).Click += async (_, _) => await editQuantity.SafeInvokeAsync();
            Identifier.TextChanged += (_, _) => assetIdentifierChanged?.Invoke();

            CreateOrderManualAssetEntryController.Create(this, GetData<List<OrderItem>>() ?? new List<OrderItem>(), GetOptions<CreateOrderEntryOptions>());
        }

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.create_order_manual_ship_count).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.create_order_manual_return_count).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string LastAddedDetails
        {
            set => FindViewById<TextView>(Resource.Id.create_order_manual_last_added).SetTextAndVisibility(value);
        }

        public string ErrorMessage
        {
            set => FindViewById<TextView>(Resource.Id.create_order_manual_error).SetTextAndVisibility(value);
        }

        public bool ShowAssetDetails
        {
            set => FindViewById(Resource.Id.create_order_manual_details).SetVisibility(value);
        }

        public bool ShowReturns
        {
            set
            {
                FindViewById(Resource.Id.create_order_manual_return).SetVisibility(value);
                FindViewById(Resource.Id.create_order_manual_return_count).SetVisibility(value);
            }
        }

        public ShipReturnMode LastAddedAssetEntryMode { private get; set; }

        public Func<Task> EditQuantity
        {
            set => editQuantity = value;
        }

        public bool EnableButtons
        {
            set
            {
                FindViewById(Resource.Id.create_order_manual_ship).Enabled = value;
                FindViewById(Resource.Id.create_order_manual_return).Enabled = value;
            }
        }

        public string ManuallyEnteredIdentifier
        {
            get => Identifier.Text ?? string.Empty;
            set => Identifier.Text = value;
        }

        public string ManuallyEnteredAssetIdentifierPlaceholder
        {
            set => Identifier.Hint = value;
        }

        /// <summary>
        /// The toggle names the other entry type.
        /// </summary>
        public bool IsInTagMode
        {
            set => FindViewById<Button>(Resource.Id.create_order_manual_toggle).Text = value ? LocalizableStrings.PlaceholderSerialNumber : LocalizableStrings.PlaceholderTagNumber;
        }

        /// <summary>
        /// Product codes are typed with no tag or serial number toggle.
        /// </summary>
        public bool IsInProductCodeMode
        {
            set => FindViewById(Resource.Id.create_order_manual_toggle).SetVisibility(!value);
        }

        public KeyboardMode SetKeyboardMode
        {
            set => Identifier.InputType = value == KeyboardMode.Numeric ? InputTypes.ClassNumber : InputTypes.ClassText;
        }

        public int EntryMaxLength
        {
            set => Identifier.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public Func<ShipReturnMode, Task> ManuallyAddAsset
        {
            set => manuallyAddAsset = value;
        }

        public Action ToggleEntryType
        {
            set => toggleEntryType = value;
        }

        public Action AssetIdentifierChanged
        {
            set => assetIdentifierChanged = value;
        }

        public void FocusEntryField() => Identifier.RequestFocus();
    }

    /// <summary>
    /// The details of the order being created: the customer or branch location it goes to (searched
    /// or scanned), truck, priority, dates (tapped, the date picker opens), purchase order number,
    /// notes and e-mail.
    /// </summary>
    [Activity]
    public class CreateOrderDetailsActivity : BaseActionActivity, ICreateOrderDetailsAdapter
    {
        private Func<Task> scanCustomer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.create_order_details);
            var scan = FindViewById<Button>(Resource.Id.create_order_details_scan);
            scan.Text = LocalizableStrings.LabelScan;
            scan.Click += async (_, _) => await scanCustomer.SafeInvokeAsync();
            CreateOrderDetailsController.Create(this);
        }

        public void SetPlannedDeliveryDate(Input<DateTime?> input, DateTime minDate, string label) =>
            BindDate(Resource.Id.create_order_details_planned_label, Resource.Id.create_order_details_planned_date, input, minDate, label);

        public void SetRequestedDeliverByDate(Input<DateTime?> input, DateTime minDate, string label) =>
            BindDate(Resource.Id.create_order_details_requested_label, Resource.Id.create_order_details_requested_date, input, minDate, label);

        private void BindDate(int labelId, int dateId, Input<DateTime?> input, DateTime minDate, string label)
        {
            FindViewById<TextView>(labelId).Text = label;
            var date = FindViewById<TextView>(dateId);
            date.Text = input.Value?.ToShortDateStringZero(CultureInfo.CurrentCulture);
            date.Click += (_, _) => new DatePickerFragment(label, input.Value, picked =>
            {
                input.Value = picked;
                date.Text = picked.ToShortDateStringZero(CultureInfo.CurrentCulture);
            }, minDate).Show(SupportFragmentManager, label);
        }

        public Input<string> PurchaseOrderNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.create_order_details_purchase_order), value);
        }

        public bool ShowPurchaseOrderNumber
        {
            set => FindViewById(Resource.Id.create_order_details_purchase_order_row).SetVisibility(value);
        }

        public Input<string> Notes
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.create_order_details_notes), value);
        }

        public ISearchableRowComponentAdapter CustomerOrBranchLocationSearch => FindViewById<SearchableRowComponent>(Resource.Id.create_order_details_destination);

        public ISearchableRowComponentAdapter TruckSearch => FindViewById<SearchableRowComponent>(Resource.Id.create_order_details_truck);

        public string PurchaseOrderNumberLabel
        {
            set => FindViewById<EditText>(Resource.Id.create_order_details_purchase_order).Hint = value;
        }

        public string NotesLabel
        {
            set => FindViewById<EditText>(Resource.Id.create_order_details_notes).Hint = value;
        }

        public string EmailLabel
        {
            set => FindViewById<EditText>(Resource.Id.create_order_details_email).Hint = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.create_order_details_warning).SetTextAndVisibility(value);
        }

        public int PurchaseOrderMaxLength
        {
            set => FindViewById<EditText>(Resource.Id.create_order_details_purchase_order).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public Func<Task> ScanCustomer
        {
            set => scanCustomer = value;
        }

        public bool PurchaseOrderNumberRequired
        {
            set => FindViewById(Resource.Id.create_order_details_purchase_order_required).SetVisibility(value);
        }

        public bool ShowTruck
        {
            set => FindViewById(Resource.Id.create_order_details_truck).SetVisibility(value);
        }

        public bool ShowPlannedDeliveryDate
        {
            set => FindViewById(Resource.Id.create_order_details_planned_row).SetVisibility(value);
        }

        public bool ShowRequestedDeliverDate
        {
            set => FindViewById(Resource.Id.create_order_details_requested_row).SetVisibility(value);
        }

        public ISearchableRowComponentAdapter Priority => FindViewById<SearchableRowComponent>(Resource.Id.create_order_details_priority);

        public Input<string> Email
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.create_order_details_email), value);
        }

        public bool ShowEmail
        {
            set => FindViewById(Resource.Id.create_order_details_email).SetVisibility(value);
        }
    }
}
