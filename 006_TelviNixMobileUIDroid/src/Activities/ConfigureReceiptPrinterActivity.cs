using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Receivers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The receipt printer (a Bluetooth printer): choosing it, its type and address, and a test page.
    /// The screen follows Bluetooth being switched on or off.
    /// </summary>
    [Activity]
    public class ConfigureReceiptPrinterActivity : BaseModalActivity, IConfigureReceiptPrinterAdapter
    {
        private BluetoothPowerReceiver bluetoothPowerReceiver;
        private Func<Task> printTestJob;
        private Func<bool> isPrintingAllowed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.configure_printer);
            ViewTitle = LocalizableStrings.DrawerReceiptPrinterSettings;
            FindViewById<Button>(Resource.Id.printer_test).Click += async (_, _) =>
            {
                if (isPrintingAllowed?.Invoke() != false)
                {
                    await printTestJob.SafeInvokeAsync();
                }
            };
            bluetoothPowerReceiver = new BluetoothPowerReceiver(new ConfigureReceiptPrinterController(this));
            RegisterReceiver(bluetoothPowerReceiver, BluetoothPowerReceiver.IntentFilter);
        }

        protected override void OnDestroy()
        {
            UnregisterReceiver(bluetoothPowerReceiver);
            base.OnDestroy();
        }

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => FindViewById<ChooseDeviceComponent>(Resource.Id.printer_choose);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.printer_instructions).SetTextAndVisibility(value);
        }

        public Func<Task> PrintTestJob
        {
            set => printTestJob = value;
        }

        public bool CanPrintTestJob
        {
            set => FindViewById<Button>(Resource.Id.printer_test).Enabled = value;
        }

        public Func<bool> IsPrintingAllowed
        {
            set => isPrintingAllowed = value;
        }
    }
}
