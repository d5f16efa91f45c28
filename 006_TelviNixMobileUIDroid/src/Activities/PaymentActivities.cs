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
    /// The payments taken with a delivery, one row each: tapping rows selects them, to edit the one
    /// selected or delete them; a payment is added below the list.
    /// </summary>
    [Activity]
    public class EnterPaymentsActivity : BaseActionActivity, IEnterPaymentsAdapter
    {
        private List<Payment> payments = new List<Payment>();
        private Func<Task> addPayment;
        private Func<Payment, Task> editPayment;
        private Func<Task> showPaymentComments;
        private Action onSelectionChanged;

        private ListView List => FindViewById<ListView>(Resource.Id.enter_payments_list);

        private ContextMenuComponent ContextMenu => FindViewById<ContextMenuComponent>(Resource.Id.enter_payments_context_menu);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_payments);
            SetupActionBar(true);
            List.ChoiceMode = ChoiceMode.Multiple;
            List.ItemClick += (_, _) =>
            {
                // Edit is offered while exactly one payment is selected.
                ContextMenu.OtherClicked = SelectedPayments.Count() == 1 ? () => editPayment.SafeInvokeAsync(SelectedPayments.Single()) : null;
                onSelectionChanged?.Invoke();
            };
            ContextMenu.OtherText = Resources.GetString(Resource.String.edit);
            ContextMenu.Hide();
            FindViewById<Button>(Resource.Id.enter_payments_add).Click += async (_, _) => await addPayment.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.enter_payments_comments).Click += async (_, _) => await showPaymentComments.SafeInvokeAsync();
            EnterPaymentsController.Create(this);
        }

        public string AlertText
        {
            set => FindViewById<TextView>(Resource.Id.enter_payments_alert).SetTextAndVisibility(value);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.enter_payments_instructions).SetTextAndVisibility(value);
        }

        public IEnumerable<Payment> Payments
        {
            set
            {
                payments = value?.ToList() ?? new List<Payment>();
                List.ClearChoices();
                List.Adapter = new StringAdapter(this, payments.Select(Describe).ToList());
            }
        }

        private static string Describe(Payment payment) =>
            string.Join(" | ", new[] { payment.PaymentMethodFormatted, payment.DisplayValueWithCurrency, payment.CheckNumber, payment.Notes }.Where(t => t.HasValue()));

        public IEnumerable<Payment> SelectedPayments => payments.Where((_, position) => List.IsItemChecked(position)).ToList();

        public void DeselectAll() => List.ClearChoices();

        public Action CancelSelections
        {
            set => ContextMenu.CancelClicked = value;
        }

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        public bool ShowContextMenu
        {
            set
            {
                if (value)
                {
                    ContextMenu.Show();
                }
                else
                {
                    ContextMenu.Hide();
                }
            }
        }

        public Func<Task> DeleteSelections
        {
            set => ContextMenu.DeleteClicked = value;
        }

        public Func<Task> AddPayment
        {
            set => addPayment = value;
        }

        public Func<Payment, Task> EditPayment
        {
            set => editPayment = value;
        }

        /// <summary>
        /// The button shows only where the controller offers the comments.
        /// </summary>
        public Func<Task> ShowPaymentComments
        {
            set
            {
                showPaymentComments = value;
                FindViewById(Resource.Id.enter_payments_comments).SetVisibility(value != null);
            }
        }
    }

    /// <summary>
    /// One payment: its amount and currency, its method, the check number of a check, and notes.
    /// </summary>
    [Activity]
    public class EnterPaymentDetailsActivity : BaseModalActivity, IEnterPaymentDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_payment_details);
            FindViewById<EditText>(Resource.Id.payment_details_notes).Hint = LocalizableStrings.LabelNotes;
            EnterPaymentDetailsController.Create(this, GetData<Payment>());
        }

        public ICollectMonetaryAmountComponentAdapter AmountComponent => FindViewById<OverrideUnitPriceComponent>(Resource.Id.payment_details_amount);

        public ISearchableRowComponentAdapter PaymentMethodSearch => FindViewById<SearchableRowComponent>(Resource.Id.payment_details_method);

        public Input<string> CheckNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.payment_details_check_number), value);
        }

        public bool ShowCheckNumber
        {
            set => FindViewById(Resource.Id.payment_details_check_number).SetVisibility(value);
        }

        public Input<string> Notes
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.payment_details_notes), value);
        }
    }
}
