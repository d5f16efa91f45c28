using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The receipt step: where the receipt is e-mailed (the customer's default address and others
    /// typed in) and, with a receipt printer, printing it. The host has no browser engine, so an HTML
    /// receipt is kept but not shown.
    /// </summary>
    [Activity]
    public class PublishReceiptActivity : BaseActionActivity, IPublishReceiptAdapter, IPublishEmailReceiptAdapter
    {
        private Func<Task> printDeliveryReceipt;
        private string defaultEmailAddress;
        private string mandatoryReceiptEmailAddress;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.publish_receipt);
            var print = FindViewById<Button>(Resource.Id.publish_receipt_print);
            print.Text = LocalizableStrings.PrintReceiptButton;
            print.Click += async (_, _) => await printDeliveryReceipt.SafeInvokeAsync();

            CreateController();
        }

        protected virtual void CreateController() => PublishReceiptController.Create(this);

        private CheckBox DefaultEmail => FindViewById<CheckBox>(Resource.Id.publish_receipt_default_email);

        public Input<string> AdditionalEmailAddress
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.publish_receipt_additional_email), value);
        }

        public bool ShowAdditionalEmailAddress
        {
            set
            {
                FindViewById(Resource.Id.publish_receipt_additional_email_label).SetVisibility(value);
                FindViewById(Resource.Id.publish_receipt_additional_email).SetVisibility(value);
            }
        }

        public string DefaultEmailAddress
        {
            set => DefaultEmail.Text = defaultEmailAddress = value;
        }

        /// <summary>
        /// The default addresses while they are ticked; else the customer's mandatory ones.
        /// </summary>
        public string EmailAddressSendReceiptTo => DefaultEmail.Checked ? defaultEmailAddress : mandatoryReceiptEmailAddress;

        public string MandatoryReceiptEmailAddress
        {
            set => mandatoryReceiptEmailAddress = value;
        }

        public bool ShowDefaultEmailAddress
        {
            set
            {
                FindViewById(Resource.Id.publish_receipt_default_email_label).SetVisibility(value);
                DefaultEmail.SetVisibility(value);
            }
        }

        public int AdditionalEmailMaxLength
        {
            set => FindViewById<EditText>(Resource.Id.publish_receipt_additional_email).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.publish_receipt_warning).SetTextAndVisibility(value);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.publish_receipt_instructions).SetTextAndVisibility(value);
        }

        public Func<Task> PrintDeliveryReceipt
        {
            set => printDeliveryReceipt = value;
        }

        public bool ShowBluetoothPrintingControls
        {
            set => FindViewById(Resource.Id.publish_receipt_bluetooth).SetVisibility(value);
        }

        public bool ShowWebViewPrinting
        {
            set => FindViewById(Resource.Id.publish_receipt_web).SetVisibility(value);
        }

        public bool ShowEmailControls
        {
            set => FindViewById(Resource.Id.publish_receipt_email).SetVisibility(value);
        }

        public bool IsPrintButtonEnabled
        {
            set => FindViewById(Resource.Id.publish_receipt_print).Enabled = value;
        }

        public Func<bool> IsPrintingAllowed { private get; set; }

        public string PrintHtmlTemplateLabel { private get; set; }

        public Action OnHtmlTemplateLoaded { private get; set; }

        public string DefaultEmailReceiptLabel
        {
            set => FindViewById<TextView>(Resource.Id.publish_receipt_default_email_label).Text = value;
        }

        public string AdditionalEmailAddressLabel
        {
            set => FindViewById<TextView>(Resource.Id.publish_receipt_additional_email_label).Text = value;
        }

        public string HtmlReceipt { private get; set; }

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => FindViewById<ChooseDeviceComponent>(Resource.Id.publish_receipt_printer);

        public Action OnPrinted { get; set; }
    }

    /// <summary>
    /// The receipt step that only e-mails the receipt.
    /// </summary>
    [Activity]
    public class PublishEmailReceiptActivity : PublishReceiptActivity
    {
        protected override void CreateController() => PublishEmailReceiptController.Create(this);
    }
}
