/*
 * Lets the user pick a Bluetooth receipt printer and print a test receipt from a modal.
 * RefreshView recomputes whether the test print is allowed and which instructions to show. It runs
 * on init, on Bluetooth on and off events, on printer selection and after a test print.
 * PrintTestJob works under a progress indicator and stops early if Bluetooth is off or the
 * permission check fails. It then picks the delivery receipt template, falling back to the
 * configured legacy template, and reports an error if neither exists. Otherwise it prints a short
 * document with a test message and the saved printer's address.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ConfigureReceiptPrinterController : BaseModalController<IConfigureReceiptPrinterAdapter, ConfigureReceiptPrinterController>, IBluetoothPowerEventHandler
    {
        private readonly DeviceConfig deviceConfig;
        private readonly StandardTemplateDocumentFactory standardTemplateDocumentFactory;
        private readonly DeliveryReceiptTemplateDocumentFactory deliveryReceiptTemplateFactory;
        private readonly IPreferencesManager preferencesManager;

        private ChooseReceiptPrinterComponentController choosePrinterController;

        public ConfigureReceiptPrinterController([DisallowNull] IConfigureReceiptPrinterAdapter adapter) : base(adapter)
        {
            standardTemplateDocumentFactory = IoC.Resolve<StandardTemplateDocumentFactory>();
            deliveryReceiptTemplateFactory = IoC.Resolve<DeliveryReceiptTemplateDocumentFactory>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            
            choosePrinterController = new ChooseReceiptPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
            {
                OnPrinterSelected = OnPrinterSelected,
                ShowSecondaryAndTertiaryFields = true,
                SelectedPrinter = preferencesManager.ReceiptPrinter
            };

            Adapter.PrintTestJob = PrintTestJob;
            // This is a delegate, so it is evaluated live when called, unlike CanPrintTestJob,
            // which RefreshView assigns as a snapshot.
            Adapter.IsPrintingAllowed = () => CanPrint;
            Adapter.Done = Done;

            RefreshView();
        }

        private void Done()
        {
            Adapter.CancelAndDismiss();
        }

        public Task OnBluetoothEnabled()
        {
            RefreshView();
            return Task.CompletedTask;
        }

        public Task OnBluetoothDisabled()
        {
            RefreshView();
            return Task.CompletedTask;
        }

        private void RefreshView()
        {
            Adapter.CanPrintTestJob = CanPrint;
            Adapter.Instructions = GetSettingsInstructions();
        }

        private void OnPrinterSelected(BluetoothPrinterInfo selectedPrinter)
        {
            choosePrinterController.SelectedPrinter = selectedPrinter;

            RefreshView();
        }

        private async Task PrintTestJob()
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // Stops without any message when Bluetooth is off, because the instructions
                // already tell the user to turn it on.
                if (Adapter.BluetoothProvider.IsBluetoothDisabled) return;

                // Stops if the permission check returns false.
                if (!await CheckAndRequestBluetoothPermissions(false)) return;

                // Use the delivery receipt template if available, otherwise fall back to the legacy configured template
                var template = deliveryReceiptTemplateFactory.CreateTemplate(null)
                    ?? standardTemplateDocumentFactory.CreateTemplateDocument(deviceConfig.PrintingCustomerAuditReceiptTemplate);

                // Reached only when both factories returned null.
                if (template == null)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.NoTemplatesDefinedForPrintTestJob);
                    return;
                }

                var printService = PrintService<BluetoothPrinterInfo>.ForReceiptPrinter(Adapter, OnPrinterSelected);
                // Jobs are built in a callback that receives a PrinterLanguage, so the document
                // format matches the language the print service supplies.
                await printService.Print(language => CreateTestReceiptPrintJobs(template, language));

                RefreshView();
            }, message: LocalizableStrings.PreparingPrintJobsProgressMessage);
        }

        private PrintJob[] CreateTestReceiptPrintJobs(TemplateDocument template, PrinterLanguage language)
        {
            // The line height from this format is used for both lines of the test document.
            var documentFormat = PrintDocumentFormat.CreateFrom(template, language);

            var printableLines = new System.Collections.Generic.List<PrintableLine>
            {
                new PrintableLine(documentFormat.LineHeight) { Text = LocalizableStrings.PrinterTestMessage },
                new PrintableLine(documentFormat.LineHeight)
                {
                    Text = LocalizableStrings.PrinterAddressIsX0.FormatUsing(this.preferencesManager.ReceiptPrinter?.Address)
                }
            };

            return PrintDocument.CreateFor(documentFormat, printableLines).ToPrintJobs();
        }

        /// <summary>
        /// Both conditions are needed; a saved printer with Bluetooth off cannot print.
        /// </summary>
        private bool CanPrint => Adapter.BluetoothProvider.IsBluetoothEnabled && HasCurrentPrinter;

        /// <summary>
        /// Instructions show only while Bluetooth is off. Bluetooth on gives null. Bluetooth off
        /// with no saved printer gives the combined message. Bluetooth off with a saved printer
        /// asks the user to enable Bluetooth.
        /// </summary>
        public string GetSettingsInstructions()
        {
            if (Adapter.BluetoothProvider.IsBluetoothEnabled)
            {
                return null;
            }

            if (!HasCurrentPrinter)
            {
                return LocalizableStrings.PrinterInstructionsBluetoothDisabledPrinterIsNotSelected;
            }

            return LocalizableStrings.EnableBluetoothToPrintReceiptMessage;
        }

        /// <summary>
        /// Reads the saved preference, so it reflects a selection only after that selection has
        /// been stored there.
        /// </summary>
        private bool HasCurrentPrinter => preferencesManager.ReceiptPrinter != null;
    }
}
