/*
 * Lets the user pick a TCP label printer and print a test lot label from a modal. InitializeAsync
 * builds the chooser component from the saved printer and wires the test-print, simulate toggle
 * and Done callbacks. CanPrint needs the device online and a saved label printer. Because the
 * adapter gets a bool snapshot, CanPrint is reassigned after each selection, network change and
 * test print. The class also serves as a ZPL preview source that previews the same test job, on
 * Android only.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ConfigureLabelPrinterController : BaseModalController<IConfigureLabelPrinterAdapter, ConfigureLabelPrinterController>, IZplPreviewSource
    {
        private ChooseLabelPrinterComponentController choosePrinterComponent;

        private readonly IPreferencesManager preferencesManager = IoC.Resolve<IPreferencesManager>();
        private readonly INetworkStatusProvider networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        private readonly LotLabelsPrintJobFactory lotLabelsPrintJobFactory = IoC.Resolve<LotLabelsPrintJobFactory>();

        public ConfigureLabelPrinterController([DisallowNull] IConfigureLabelPrinterAdapter adapter) : base(adapter) { }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            choosePrinterComponent = new ChooseLabelPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
            {
                OnPrinterSelected = OnPrinterSelected,
                SelectedPrinter = preferencesManager.LabelPrinter
            };

            Adapter.PrintTestJob = PrintTestJob;
            // The simulate toggle is shown only in secret mode, but its current value is always
            // loaded.
            Adapter.ShowSimulateLabelPrinter = preferencesManager.SecretModeEnabled;
            Adapter.SimulateLabelPrinter = preferencesManager.SimulateLabelPrinter;
            // Flipping the toggle saves the new value to preferences right away.
            Adapter.SimulateLabelPrinterChanged = async (bool value) => await SimulateLabelPrinterChanged(value);
            // This assigns the value at this moment, not a live binding, which is why every event
            // below reassigns it.
            Adapter.CanPrint = CanPrint;
            Adapter.Done = Done;
        }

        private void OnPrinterSelected(TcpPrinterInfo printerInfo)
        {
            choosePrinterComponent.SelectedPrinter = printerInfo;
            // CanPrint reads the saved LabelPrinter preference, not the component's
            // SelectedPrinter set on the line above.
            Adapter.CanPrint = CanPrint;
        }

        private void Done()
        {
            Adapter.CancelAndDismiss();
        }

        protected override Task OnNetworkConnected()
        {
            Adapter.CanPrint = CanPrint;
            return base.OnNetworkConnected();
        }

        protected override Task OnNetworkDisconnected()
        {
            Adapter.CanPrint = CanPrint;
            return base.OnNetworkDisconnected();
        }

        private async Task PrintTestJob()
        {
            // The print service gets OnPrinterSelected, so a printer chosen during printing flows
            // back into the chooser.
            var printService = PrintService<TcpPrinterInfo>.ForLabelPrinter(Adapter, OnPrinterSelected);
            var printJob = lotLabelsPrintJobFactory.CreateTestPrintJob();

            await printService.Print([printJob]);
            // Recomputed after printing in case the saved printer or network state changed during
            // the job.
            Adapter.CanPrint = CanPrint;
        }

        private bool CanPrint => networkStatusProvider.IsOnline && preferencesManager.LabelPrinter != null;
        private async Task SimulateLabelPrinterChanged(bool shouldSimulateLabelPrinter)
        {
            await preferencesManager.SetSimulateLabelPrinterAsync(shouldSimulateLabelPrinter);
        }

        /// <summary>
        /// Preview is offered only on Android.
        /// </summary>
        public bool CanPreviewZpl => Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android;

        /// <summary>
        /// Null means the preview shows no extra instructions.
        /// </summary>
        public string ZplPreviewInstructions => null;

        public string ZplMenuLabel => LocalizableStrings.PreviewSampleLabels;

        public string UnableToGenerateZplPreviewMessage => LocalizableStrings.UnableToGenerateSampleLabelErrorMessage;

        /// <summary>
        /// The preview uses the same test job that PrintTestJob sends, so what is previewed matches
        /// the test print.
        /// </summary>
        public PrintJob GetZplPreviewData()
            => lotLabelsPrintJobFactory.CreateTestPrintJob();
    }
}
