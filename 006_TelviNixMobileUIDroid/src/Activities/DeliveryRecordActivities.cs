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
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Prints the receipts of the deliveries signed together, on the chosen receipt printer.
    /// </summary>
    [Activity]
    public class PrintMultipleReceiptsActivity : BaseActionActivity, IPrintMultipleReceiptsAdapter
    {
        private Func<Task> printReceipts;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.print_multiple_receipts);
            var print = FindViewById<Button>(Resource.Id.print_receipts_print);
            print.Text = LocalizableStrings.PrintReceiptButton;
            print.Click += async (_, _) => await printReceipts.SafeInvokeAsync();
            PrintMultipleReceiptsController.Create(this);
        }

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => FindViewById<ChooseDeviceComponent>(Resource.Id.print_receipts_printer);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.print_receipts_instructions).SetTextAndVisibility(value);
        }

        public Func<Task> PrintReceipts
        {
            set => printReceipts = value;
        }

        public bool IsPrintButtonEnabled
        {
            set => FindViewById(Resource.Id.print_receipts_print).Enabled = value;
        }

        public Func<bool> IsPrintingAllowed { private get; set; }
    }

    /// <summary>
    /// A recent delivery: its order, customer, counts and purchase order.
    /// </summary>
    [Activity]
    public class ReviewStandardDeliveryActivity : BaseActionActivity, IReviewStandardDeliveryAdapter, IStandardDeliverySummaryComponentAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_delivery);
            ReviewStandardDeliveryController.Create(this);
        }

        public IStandardDeliverySummaryComponentAdapter SummaryComponent => this;

        public string PurchaseOrder
        {
            set => FindViewById<TextView>(Resource.Id.review_delivery_purchase_order).SetTextAndVisibility(value.HasValue() ? $"{LocalizableStrings.LabelPurchaseOrder}: {value}" : null);
        }

        public string ShipCount
        {
            set => FindViewById<TextView>(Resource.Id.review_delivery_ship).Text = $"{LocalizableStrings.ModeShip}: {value}";
        }

        public string ReturnCount
        {
            set => FindViewById<TextView>(Resource.Id.review_delivery_return).Text = $"{LocalizableStrings.ModeReturn}: {value}";
        }

        public string CustomerMId
        {
            set => FindViewById<TextView>(Resource.Id.review_delivery_customer).Text = $"{LocalizableStrings.LabelCustomer}: {value}";
        }

        public string OrderNumber
        {
            set => FindViewById<TextView>(Resource.Id.review_delivery_order).Text = $"{LocalizableStrings.LabelDeliveryNumber}: {value}";
        }

        public bool ShowShips
        {
            set => FindViewById(Resource.Id.review_delivery_ship).SetVisibility(value);
        }
    }

    /// <summary>
    /// The payments taken on recent deliveries, one row each; tapping rows selects them.
    /// </summary>
    [Activity]
    public class SelectRecentPaymentsActivity : BaseActionActivity, ISelectRecentPaymentsAdapter
    {
        private List<CompletedPayment> payments = new List<CompletedPayment>();
        private Action onSelectionChanged;

        private ListView List => FindViewById<ListView>(Resource.Id.select_list_items);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_list_step);
            List.ChoiceMode = ChoiceMode.Multiple;
            List.ItemClick += (_, _) => onSelectionChanged?.Invoke();
            SelectRecentPaymentsController.Create(this);
        }

        public MessageWithDetails Instructions
        {
            set
            {
                FindViewById<TextView>(Resource.Id.select_list_instructions).SetTextAndVisibility(value?.Message);
                FindViewById<TextView>(Resource.Id.select_list_details).SetTextAndVisibility(value?.Details);
            }
        }

        public List<CompletedPayment> EligiblePayments
        {
            set
            {
                payments = value ?? new List<CompletedPayment>();
                List.Adapter = new StringAdapter(this, payments.Select(Describe).ToList());
            }
        }

        public List<CompletedPayment> SelectedPayments => payments.Where((_, position) => List.IsItemChecked(position)).ToList();

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        internal static string Describe(CompletedPayment payment) =>
            $"{payment.OrderNumber} {payment.HolderName}: {payment.PaymentMethodFormatted} {payment.DisplayValueWithCurrency}";
    }

    /// <summary>
    /// The chosen payments by method (cash, check) with their totals and the grand total.
    /// </summary>
    [Activity]
    public class ReviewPaymentTotalsActivity : BaseActionActivity, IReviewPaymentTotalsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.review_payment_totals);
            ReviewPaymentTotalsController.Create(this);
        }

        private void ShowPayments(int id, List<CompletedPayment> payments) =>
            FindViewById<ListView>(id).Adapter = new StringAdapter(this, (payments ?? new List<CompletedPayment>()).Select(SelectRecentPaymentsActivity.Describe).ToList());

        public List<CompletedPayment> CashPayments
        {
            set => ShowPayments(Resource.Id.payment_totals_cash_list, value);
        }

        public List<CompletedPayment> CheckPayments
        {
            set => ShowPayments(Resource.Id.payment_totals_check_list, value);
        }

        public bool ShowCash
        {
            set => FindViewById(Resource.Id.payment_totals_cash).SetVisibility(value);
        }

        public bool ShowCheck
        {
            set => FindViewById(Resource.Id.payment_totals_check).SetVisibility(value);
        }

        public string CashTotal
        {
            set => FindViewById<TextView>(Resource.Id.payment_totals_cash_total).Text = $"{LocalizableStrings.CashTotal}: {value}";
        }

        public string CheckTotal
        {
            set => FindViewById<TextView>(Resource.Id.payment_totals_check_total).Text = $"{LocalizableStrings.CheckTotal}: {value}";
        }

        public string GrandTotal
        {
            set => FindViewById<TextView>(Resource.Id.payment_totals_grand_total).Text = value;
        }
    }

    /// <summary>
    /// The type of the order being created, one row each.
    /// </summary>
    [Activity]
    public class CreateOrderSelectTypeActivity : BaseActionActivity, ICreateOrderSelectTypeAdapter
    {
        private List<OrderType> orderTypes = new List<OrderType>();
        private Action<OrderType> orderTypeSelected;

        private ListView List => FindViewById<ListView>(Resource.Id.select_list_items);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_list_step);
            List.ChoiceMode = ChoiceMode.Single;
            List.ItemClick += (_, args) => orderTypeSelected?.Invoke(orderTypes[args.Position]);
            CreateOrderSelectTypeController.Create(this);
        }

        public List<OrderType> OrderTypes
        {
            set
            {
                orderTypes = value ?? new List<OrderType>();
                List.Adapter = new StringAdapter(this, orderTypes.Select(t => t.Name).ToList());
            }
        }

        public Action<OrderType> OrderTypeSelected
        {
            set => orderTypeSelected = value;
        }

        public OrderType SelectedOrderType
        {
            set => List.SetItemChecked(orderTypes.FindIndex(t => t.Id == value?.Id), true);
        }

        public string OrderTypeHeader
        {
            set => FindViewById<TextView>(Resource.Id.select_list_instructions).SetTextAndVisibility(value);
        }
    }

    /// <summary>
    /// The last step of an action that hands its assets to another action: save, or save and go on
    /// to the other action.
    /// </summary>
    [Activity]
    public class ConfirmActionTransferActivity : BaseActionActivity, IConfirmActionTransferAdapter
    {
        private Func<Task> save;
        private Func<Task> saveAndTransfer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.confirm_action_transfer);
            var saveButton = FindViewById<Button>(Resource.Id.transfer_save);
            saveButton.Text = LocalizableStrings.MenuSave;
            saveButton.Click += async (_, _) => await save.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.transfer_save_and_transfer).Click += async (_, _) => await saveAndTransfer.SafeInvokeAsync();
            ConfirmActionTransferController.Create(this);
        }

        public string TransferInstruction
        {
            set => FindViewById<TextView>(Resource.Id.transfer_instruction).Text = value;
        }

        public string SaveAndTransferButtonText
        {
            set => FindViewById<Button>(Resource.Id.transfer_save_and_transfer).Text = value;
        }

        public Func<Task> Save
        {
            set => save = value;
        }

        public Func<Task> SaveAndTransfer
        {
            set => saveAndTransfer = value;
        }
    }
}
