/*
 * Prints one receipt for each delivery in a multi-record signing action on a Bluetooth receipt
 * printer. InitializeAsync takes the Bluetooth provider from the adapter, sets the print button
 * and instructions from its state, and gives the adapter PrintDeliveryReceipt as its print
 * command. After that, the Bluetooth enabled and disabled handlers keep the button and the
 * instructions in step. Printing runs inside a progress indicator: it checks that Bluetooth is on
 * and that permissions are granted, then builds and prints each receipt in turn.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class PrintDeliveryReceiptsController : BaseActionController<IPrintDeliveryReceiptsAdapter, SignMultipleRecordsAction, PrintDeliveryReceiptsController>, IBluetoothPowerEventHandler
    {
        /// <summary>
        /// Set in InitializeAsync; GetInstructions and PrintDeliveryReceipt both read it.
        /// </summary>
        IBluetoothProvider bluetoothProvider;

        public PrintDeliveryReceiptsController(IPrintDeliveryReceiptsAdapter adapter) : base(adapter) { }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            bluetoothProvider = Adapter.BluetoothProvider;
            Adapter.IsPrintButtonEnabled = bluetoothProvider.IsBluetoothEnabled;
            Adapter.Instructions = GetInstructions();
            Adapter.PrintDeliveryReceipt = PrintDeliveryReceipt;
        }

        /// <summary>
        /// Hides the base Create and builds this type through Activator, passing the adapter as the
        /// constructor argument.
        /// </summary>
        public static new PrintDeliveryReceiptsController Create(IPrintDeliveryReceiptsAdapter adapter)
            => Activator.CreateInstance(typeof(PrintDeliveryReceiptsController), adapter) as PrintDeliveryReceiptsController;

        private string GetInstructions()
        {
            // Instructions are empty while Bluetooth is on, so the hint appears only while it is
            // off.
            if (!bluetoothProvider.IsBluetoothEnabled)
            {
                return LocalizableStrings.EnableBluetoothToPrintReceiptMessage;
            }
            return string.Empty;
        }

        private async Task PrintDeliveryReceipt()
        {
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                if (bluetoothProvider.IsBluetoothDisabled)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.EnableBluetoothTryAgainMessage, LocalizableStrings.BluetoothMustBeEnabled);
                    return;
                }

                // Shows the progress indicator temporarily while permissions check
                if (!await CheckAndRequestBluetoothPermissions()) return;

                var generator = new DeliveryReceiptService();
                // Jobs are numbered from 1 and run one after another, and each is awaited before
                // the next receipt is built; for example, three deliveries print as 1 of 3, 2 of 3
                // and 3 of 3.
                var printNumber = 1;
                var printNumberOfLabels = Action.DeliveryActions.Count;

                foreach (DeliveryAction deliveryAction in Action.DeliveryActions)
                {
                    var receipt = generator.CreateReceipt(deliveryAction, isDuplicate: false);
                    await ExecutePrintJob(receipt, printNumber, printNumberOfLabels);
                    printNumber++;
                }
            }, message: LocalizableStrings.PreparingPrintJobsProgressMessage);
        }

        private async Task ExecutePrintJob(Receipt receipt, int documentNumber, int documentCount)
        {
            var printService = PrintService.ForReceiptPrinter(Adapter);
            // A single document gets no counter message; with several, the title is formatted with
            // this document's number and the total.
            var progressMessage = documentCount > 1 ? LocalizableStrings.PrintingInProgressX0X1Title.FormatUsing(documentNumber, documentCount) : null;

            await printService.Print(receipt, progressMessage);
        }

        public Task OnBluetoothEnabled()
        {
            Adapter.IsPrintButtonEnabled = true;
            Adapter.Instructions = GetInstructions();
            return Task.CompletedTask;
        }

        public Task OnBluetoothDisabled()
        {
            Adapter.IsPrintButtonEnabled = false;
            Adapter.Instructions = GetInstructions();
            return Task.CompletedTask;
        }
    }
}
