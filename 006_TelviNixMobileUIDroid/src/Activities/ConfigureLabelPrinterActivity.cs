using Android.App;
using Android.OS;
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
    /// The label printer (a Zebra printer on the network): its address, a test page, and in secret
    /// mode a switch that simulates the printer.
    /// </summary>
    [Activity]
    public class ConfigureLabelPrinterActivity : BaseModalActivity, IConfigureLabelPrinterAdapter
    {
        private Func<Task> printTestJob;
        private Action<bool> simulateLabelPrinterChanged;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.configure_printer);
            ViewTitle = LocalizableStrings.DrawerLabelPrinterSettings;
            FindViewById<Button>(Resource.Id.printer_test).Click += async (_, _) => await printTestJob.SafeInvokeAsync();
            Simulate.Click += (_, _) => simulateLabelPrinterChanged?.Invoke(Simulate.Checked);
            ConfigureLabelPrinterController.Create(this);
        }

        private CheckBox Simulate => FindViewById<CheckBox>(Resource.Id.printer_simulate);

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => FindViewById<ChooseDeviceComponent>(Resource.Id.printer_choose);

        public Func<Task> PrintTestJob
        {
            set => printTestJob = value;
        }

        public bool CanPrint
        {
            set => FindViewById<Button>(Resource.Id.printer_test).Enabled = value;
        }

        public bool ShowSimulateLabelPrinter
        {
            set => Simulate.SetVisibility(value);
        }

        public bool SimulateLabelPrinter
        {
            set => Simulate.Checked = value;
        }

        public Action<bool> SimulateLabelPrinterChanged
        {
            set => simulateLabelPrinterChanged = value;
        }
    }
}
