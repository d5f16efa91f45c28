/*
 * Sends print jobs to a label or receipt printer, depending on which static factory created the
 * service, and guides the user through printer selection and retries. The public Print overloads
 * wrap their jobs in a delegate that the private Print calls once per attempt. Each attempt shows
 * the print-job modal and maps its PrintResult to sounds, messages and the onSuccess or onFailure
 * callbacks. A false attempt result leads to a prompt to choose another printer. The loop
 * continues until an attempt returns true, the user cancels, or no printer gets selected. A
 * simulated configurator skips all of this and reports success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.PrinterSettings;
using TelviNix.Mobile.UI.Controllers.Settings.Model;

namespace TelviNix.Mobile.Infrastructure.Printing
{
	public class PrintService
	{
		private readonly INavigationProvider navigationProvider;
		private readonly IAdapter adapter;
		private readonly IPrinterConfigurator printerConfigurator;
		
		/// <summary>
		/// Private so that instances come only from ForLabelPrinter or ForReceiptPrinter, which
		/// pair the adapter with the matching configurator.
		/// </summary>
		private PrintService(IAdapter adapter, IPrinterConfigurator printerConfigurator)
		{
			this.adapter = adapter;
			this.printerConfigurator = printerConfigurator;

			navigationProvider = IoC.Resolve<INavigationProvider>();
		}

		public async Task Print(Receipt receipt, string titleOverride = null)
		{
			await Print(() =>
			{
				// Formatting runs inside the delegate, so after the user picks another printer the
				// receipt is formatted again in that printer's language.
				var formatter = ReceiptFormatterFactory.CreateFormatter(printerConfigurator.SelectedPrinter.PrinterLanguage);
				
				// NOTE: We are converting to an array here because we don't
				// want to evaluate a LINQ query more than once over a dynamic
				// grid. It's already enumerated once in the method below.
				return formatter.Format(receipt).ToArray();
			}, titleOverride);
		}

		public async Task Print(PrintJob[] printJobs, string titleOverride = null, Func<Task> onSuccess = null, Func<Task> onFailure = null)
		{
			// The same array is handed to every attempt, so it is not reformatted when the printer
			// changes.
			await Print(() => printJobs, titleOverride, onSuccess, onFailure);
		}

        private async Task Print(Func<PrintJob[]> getPrintJobs, string titleOverride = null, Func<Task> onSuccess = null, Func<Task> onFailure = null)
        {
            if (printerConfigurator.IsSimulated)
            {
                adapter.PlaySound(Sound.ActionNeeded);
                adapter.ShowToast("Simulating printing!");

                await onSuccess.SafeInvokeAsync();
			}
            else
            {
				// Ask the user which printer to use if we aren't configured
				// to print through any specific printer
	            if (printerConfigurator.SelectedPrinter == null && !await printerConfigurator.SelectPrinter())
					return;
				
				// A false result from ExecutePrintJob means a write failure or an unexpected
				// error. The user may then pick another printer and try again, or cancel, which
				// ends without further messages. onFailure runs on each failed attempt, so it can
				// fire several times before a later success.
				while (!await ExecutePrintJob(getPrintJobs, titleOverride,  onSuccess, onFailure) && await adapter.ConfirmAsync(LocalizableStrings.PrintJobErrorTitle, LocalizableStrings.PrintJobErrorMessage, LocalizableStrings.ChooseAnotherButton, LocalizableStrings.Cancel))
				{
                    if (!await printerConfigurator.SelectPrinter())
	                    return;
				}
            }
        }
        
        private async Task<bool> ExecutePrintJob(Func<PrintJob[]> getPrintJobs, string titleOverride, Func<Task> onSuccess = null, Func<Task> onFailure = null)
        {
	        var printerOptions = new ExecutePrintJobOptions
	        {
		        RemotePrinter = printerConfigurator.SelectedPrinter,
		        TitleOverride = titleOverride
	        };
		        
	        var printTask = navigationProvider.ShowModalAsync<PrintResult>(adapter, MobileViews.ExecutePrintJob, printerOptions, getPrintJobs(), false);

			// Returning true ends the retry loop. A job whose completion cannot be verified still
			// counts as a success. A connection failure reports the error and calls onFailure
			// without offering another printer.
			switch (await printTask)
            {
                case PrintResult.Success:
                    adapter.PlaySound(Sound.OperationCompleted);
                    adapter.ShowToast(LocalizableStrings.PrintJobCompletedMessage);
                    await onSuccess.SafeInvokeAsync();
	                    
                    return true;

                case PrintResult.UnableToVerifyCompletion:
                    adapter.PlaySound(Sound.OperationFailed);
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToVerifyPrintJobCompletedMessage);
                    await onSuccess.SafeInvokeAsync();

                    return true;

                case PrintResult.UnableToConnect:
                    adapter.PlaySound(Sound.OperationFailed);
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.UnableToConnectToPrinterMessage, LocalizableStrings.ErrorTitle);
                    await onFailure.SafeInvokeAsync();

                    return true;

                case PrintResult.UnableToWrite:
					// Prompt the user to select a new printer or cancel, then loop to give them another shot
                    adapter.PlaySound(Sound.OperationFailed);
                    await onFailure.SafeInvokeAsync();

                    break;
                    
                case PrintResult.UnexpectedError:
					// This means they cancelled the process, or some other unexpected error occured.
					adapter.PlaySound(Sound.OperationFailed);
                    await onFailure.SafeInvokeAsync();

                    return false;

                // An unlisted result still calls onFailure before throwing.
                default:
                    await onFailure.SafeInvokeAsync();
					
                    throw new ArgumentOutOfRangeException();
            }

			return false;
        }

		public static PrintService ForLabelPrinter(IAdapter adapter)
		{
			var printerConfiguration = new LabelPrinterConfigurator(adapter);
			
			return new PrintService(adapter, printerConfiguration);
		}
		
		public static PrintService ForReceiptPrinter(IAdapter adapter)
		{
			var printerConfiguration = new ReceiptPrinterConfigurator(adapter);
			
			return new PrintService(adapter, printerConfiguration);
		}
	}
}
