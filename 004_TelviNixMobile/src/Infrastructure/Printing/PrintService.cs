/*
 * Runs a print from choosing a printer to handling the result, and retries on another printer when
 * the user asks. Both public Print overloads wrap their jobs in a factory and pass it to one
 * private loop. That loop first makes sure a printer is selected, then calls ExecutePrintJob,
 * which shows a modal print view and turns its PrintResult into sounds, messages and the success
 * or failure callback. After a failure the user may pick another printer, onNewPrinterSelected is
 * told, and the loop tries again. Instances come only from the static factories, which pair the
 * service with a label or receipt printer configurator.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.PrinterSettings;

namespace TelviNix.Mobile.Infrastructure.Printing
{
    public class PrintService<T> where T : IPrinterInfo
    {
        private readonly INavigationProvider navigationProvider;

        private readonly IAdapter adapter;

        private readonly IPrinterConfigurator<T> printerConfigurator;

        /// <summary>
        /// Called with each printer picked through SelectPrinter, both at the first prompt and on a
        /// retry; the one-argument label factory passes a no-op here.
        /// </summary>
        private readonly Action<T> onNewPrinterSelected;

        private PrintService(IAdapter adapter, IPrinterConfigurator<T> printerConfigurator, Action<T> onNewPrinterSelected)
        {
            this.adapter = adapter;
            this.printerConfigurator = printerConfigurator;
            this.onNewPrinterSelected = onNewPrinterSelected;

            // The navigation provider is resolved from the container at construction rather than
            // passed in by the factories.
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        public async Task<bool> Print(Func<PrinterLanguage, PrintJob[]> createPrintJobsFor, string titleOverride = null)
        {
            // The jobs are built on each attempt for the then-selected printer's language, after any
            // selection prompt; a null result prints an empty job list.
            return await Print(() => createPrintJobsFor(printerConfigurator.SelectedPrinter.PrinterLanguage) ?? Array.Empty<PrintJob>(), titleOverride);
        }

        /// <summary>
        /// The same fixed array is handed to every retry, unlike the language-aware overload, which
        /// rebuilds the jobs for each printer.
        /// </summary>
        public async Task<bool> Print(PrintJob[] printJobs, string titleOverride = null, Func<Task> onSuccess = null, Func<Task> onFailure = null)
        {
            return await Print(() => printJobs, titleOverride, onSuccess, onFailure);
        }

        private async Task<bool> Print(Func<PrintJob[]> createPrintJobs, string titleOverride = null, Func<Task> onSuccess = null, Func<Task> onFailure = null)
        {
            // The picker is shown only when no printer is selected yet; cancelling it returns
            // false before any print is attempted.
            if (printerConfigurator.SelectedPrinter == null)
            {
                var selection = await printerConfigurator.SelectPrinter();
                if (selection.WasCanceled)
                {
                    return false;
                }
                onNewPrinterSelected?.Invoke(selection.Printer);
            }
            
            // Each attempt that returns false offers another printer, and declining or cancelling
            // the picker ends with false. For example, UnableToConnect shows its error, runs
            // onFailure and returns false, then the confirm and picker appear and the next attempt
            // starts, so onFailure runs once per failed attempt.
            while (!await ExecutePrintJob(createPrintJobs, titleOverride, onSuccess, onFailure))
            {
                if (!await adapter.ConfirmAsync(LocalizableStrings.PrintJobErrorTitle, LocalizableStrings.PrintJobErrorMessage, LocalizableStrings.ChooseAnotherButton, LocalizableStrings.Cancel))
                {
                    return false;
                }
                var selection = await printerConfigurator.SelectPrinter();
                if (selection.WasCanceled)
                {
                    return false;
                }
                onNewPrinterSelected?.Invoke(selection.Printer);
            }
            return true;
        }

        private async Task<bool> ExecutePrintJob(Func<PrintJob[]> getPrintJobs, string titleOverride, Func<Task> onSuccess = null, Func<Task> onFailure = null)
        {
            // The options take whichever printer is selected at the start of this attempt.
            var options = new ExecutePrintJobOptions { RemotePrinter = printerConfigurator.SelectedPrinter, TitleOverride = titleOverride };
            // The jobs are built after the options, so a factory that reads the selected printer
            // sees the same printer as the options.
            var printJobs = getPrintJobs();
            // Each job's StringData is written to the console before the modal opens.
            printJobs.Each(pj => Console.WriteLine(pj.StringData));
            var result = await navigationProvider.ShowModalAsync<PrintResult>(adapter, MobileViews.ExecutePrintJob, options, printJobs);
            switch (result)
            {
                case PrintResult.Success:
                    {
                        adapter.PlaySound(Enums.Sound.OperationCompleted);
                        adapter.ShowToast(LocalizableStrings.PrintJobCompletedMessage);
                        await onSuccess.SafeInvokeAsync();
                        return true;
                    }

                case PrintResult.UnableToVerifyCompletion:
                    {
                        // prompt the user to verify that the job was printed successfully as expected.
                        adapter.PlaySound(Enums.Sound.OperationFailed);
                        // UnableToVerifyCompletion counts as success: the failure sound plays and
                        // a message is shown, but onSuccess runs and true ends the retry loop.
                        await adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToVerifyPrintJobCompletedMessage, null);
                        await onSuccess.SafeInvokeAsync();
                        return true;
                    }
                case PrintResult.UnableToConnect:
                    {
                        // let the user know that we couldn't connect to the printer and give them another printer to choose
                        adapter.PlaySound(Enums.Sound.OperationFailed);
                        await adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToConnectToPrinterMessage, LocalizableStrings.ErrorTitle);
                        await onFailure.SafeInvokeAsync();
                        return false;
                    }
                // Write errors and unexpected errors only play a sound and run onFailure, with no
                // message, before the loop offers another printer.
                case PrintResult.UnableToWrite:
                case PrintResult.UnexpectedError:
                    {
                        adapter.PlaySound(Enums.Sound.OperationFailed);
                        await onFailure.SafeInvokeAsync();
                        return false;
                    }
                // Any other result runs onFailure and then throws, and the exception leaves both
                // the retry loop and Print.
                default:
                    {
                        await onFailure.SafeInvokeAsync();
                        throw new ArgumentOutOfRangeException();
                    }
            }
        }

        public static PrintService<TcpPrinterInfo> ForLabelPrinter(IAdapter adapter)
        {
            return new PrintService<TcpPrinterInfo>(adapter, new LabelPrinterConfigurator(adapter), _ => { });
        }

        public static PrintService<TcpPrinterInfo> ForLabelPrinter(IAdapter adapter, Action<TcpPrinterInfo> onNewPrinterSelected)
        {
            return new PrintService<TcpPrinterInfo>(adapter, new LabelPrinterConfigurator(adapter), onNewPrinterSelected);
        }

        public static PrintService<BluetoothPrinterInfo> ForReceiptPrinter(IAdapter adapter, Action<BluetoothPrinterInfo> onNewPrinterSelected)
        {
            return new PrintService<BluetoothPrinterInfo>(adapter, new ReceiptPrinterConfigurator(adapter), onNewPrinterSelected);
        }
    }
}
