using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The truck load manifest: the signer's name and signature, and printing it on the receipt
    /// printer (or the HTML manifest where the device shows one); Done saves the printed manifest.
    /// </summary>
    [Activity]
    public class PublishTruckManifestActivity : BaseModalActivity, IPublishTruckManifestAdapter
    {
        private Func<Task> printTruckManifest;
        private Func<bool> isPrintingAllowed;
        private Action onHtmlTemplateLoaded;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.publish_truck_manifest);
            FindViewById<EditText>(Resource.Id.manifest_signers_name).Hint = LocalizableStrings.SignerName;
            FindViewById<Button>(Resource.Id.manifest_print).Click += async (_, _) =>
            {
                if (printTruckManifest != null && (isPrintingAllowed?.Invoke() ?? true))
                {
                    await printTruckManifest();
                }
            };
            PublishTruckManifestController.Create(this);
        }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.manifest_warning).SetTextAndVisibility(value); }

        public string Instructions { set => FindViewById<TextView>(Resource.Id.manifest_instructions).SetTextAndVisibility(value); }

        public Func<Task> PrintTruckManifest { set => printTruckManifest = value; }

        public bool ShowBluetoothPrintingControls { set => FindViewById<View>(Resource.Id.manifest_bluetooth_printing).SetVisibility(value); }

        public bool ShowWebViewPrinting { set => FindViewById<View>(Resource.Id.manifest_web_view).SetVisibility(value); }

        public bool IsPrintButtonEnabled { set => FindViewById<Button>(Resource.Id.manifest_print).Enabled = value; }

        public Func<bool> IsPrintingAllowed { set => isPrintingAllowed = value; }

        public string PrintHtmlTemplateLabel { set => FindViewById<Button>(Resource.Id.manifest_print).Text = value; }

        public Action OnHtmlTemplateLoaded { set => onHtmlTemplateLoaded = value; }

        /// <summary>
        /// The host's web view loads no page; the manifest counts as loaded once it is given.
        /// </summary>
        public string HtmlManifest { set => onHtmlTemplateLoaded?.Invoke(); }

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => FindViewById<ChooseDeviceComponent>(Resource.Id.manifest_choose_printer);

        public ISignatureComponentAdapter SignatureComponent => FindViewById<SignatureComponent>(Resource.Id.manifest_signature);

        public Input<string> SignersName { set => BindInput(FindViewById<EditText>(Resource.Id.manifest_signers_name), value); }
    }
}
