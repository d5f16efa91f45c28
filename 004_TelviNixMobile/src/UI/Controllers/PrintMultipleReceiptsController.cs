/*
 * Prints a thermal receipt for each selected delivery of a multi-record sign action over
 * Bluetooth. InitializeAsync builds a printer chooser seeded from the saved receipt printer, gives
 * the adapter its print and can-print callbacks, and refreshes the view. RefreshView enables
 * printing only while Bluetooth is on and a receipt printer is saved, and the Bluetooth power
 * events re-run it. Printing runs under a progress indicator, goes through the deliveries one at a
 * time, and then resets the chooser to the saved printer.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Core;

namespace TelviNix.Mobile.UI.Controllers
{
	public class PrintMultipleReceiptsController : BaseActionController<IPrintMultipleReceiptsAdapter, SignMultipleRecordsAction, PrintMultipleReceiptsController>, IBluetoothPowerEventHandler
	{
		#region Properties

		private readonly IPreferencesManager preferencesManager;
		private readonly IBluetoothProvider bluetoothProvider;
		private ChooseReceiptPrinterComponentController choosePrinterController;

		#endregion

		#region Constructors

		public PrintMultipleReceiptsController(IPrintMultipleReceiptsAdapter adapter) : base(adapter)
		{
			bluetoothProvider = Adapter.BluetoothProvider;
			preferencesManager = IoC.Resolve<IPreferencesManager>();
		}

		#endregion

		#region Methods

		public static PrintMultipleReceiptsController Create(IPrintMultipleReceiptsAdapter adapter) => Activator.CreateInstance(typeof(PrintMultipleReceiptsController), adapter) as PrintMultipleReceiptsController;

		/// <summary>
		/// Both the chooser and the print service call this, so a printer picked while printing
		/// also shows in the chooser. The refresh still reads the saved preference, not this pick.
		/// </summary>
		private void OnPrinterSelected(BluetoothPrinterInfo selectedPrinter)
		{
			choosePrinterController.SelectedPrinter = selectedPrinter;
			RefreshView();
		}

		private void RefreshView()
		{
			Adapter.IsPrintButtonEnabled = CanPrint;
			Adapter.Instructions = bluetoothProvider.IsBluetoothEnabled ? string.Empty : LocalizableStrings.EnableBluetoothToPrintReceiptMessage;
		}

		/// <summary>
		/// Reads the saved preference rather than the chooser's SelectedPrinter, so a temporary
		/// pick alone does not enable printing.
		/// </summary>
		private bool CanPrint => bluetoothProvider.IsBluetoothEnabled && preferencesManager.ReceiptPrinter != null;

		#endregion

		#region Overrides of BaseControllerForAdapter<IPrintMultipleReceiptsAdapter>

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			// The chooser starts on the saved receipt printer, and later picks reach it through
			// OnPrinterSelected.
			choosePrinterController = new ChooseReceiptPrinterComponentController(Adapter.ChoosePrinterComponent, Adapter)
			{
				OnPrinterSelected = OnPrinterSelected,
				SelectedPrinter = preferencesManager.ReceiptPrinter,
			};

			Adapter.PrintReceipts = PrintReceipts;
			// A lambda, so the adapter gets the current Bluetooth and printer state on each call
			// rather than a value fixed at setup.
			Adapter.IsPrintingAllowed = () => CanPrint;

			RefreshView();
		}
		
		private async Task PrintReceipts()
		{
			await Adapter.ShowProgressIndicatorFor(PrintDeliveryReceipts, message: LocalizableStrings.PreparingPrintJobsProgressMessage);
		}

		private async Task PrintDeliveryReceipts()
		{
			// Checked again at print time because Bluetooth can be turned off after the button was
			// enabled.
			if (bluetoothProvider.IsBluetoothDisabled)
			{
				await Adapter.ShowErrorMessageAsync(LocalizableStrings.EnableBluetoothTryAgainMessage, LocalizableStrings.BluetoothMustBeEnabled);
				return;
			}

			if (!await CheckAndRequestBluetoothPermissions(suppressErrorMessage: false))
				return;

			int number = 1;
			// The total shown in the progress title comes from every selected delivery.
			var noOfDeliveries = Action.SelectedDeliveries.Count;
			var printService = PrintService<BluetoothPrinterInfo>.ForReceiptPrinter(Adapter, OnPrinterSelected);

			foreach (var deliveryAction in Action.SelectedDeliveries.OfType<BaseDeliveryAction>())
			{
				// The first receipt passes no message; later ones are numbered, so with three
				// deliveries the titles show 2 of 3 and 3 of 3.
				var printingMessage = number > 1 ? LocalizableStrings.PrintingInProgressX0X1Title.FormatUsing(number, noOfDeliveries) : null;
				// The print service supplies the printer language, and each delivery builds its
				// own receipt jobs for it.
				await printService.Print(language => deliveryAction.GetThermalPrinterReceiptPrintJobs(language), printingMessage);
				number++;
			}

			// after print is done, restore selected printer
			choosePrinterController.SelectedPrinter = preferencesManager.ReceiptPrinter;
		}

		#endregion

		#region IBluetoothPowerEventHandler Implementation

		/// <summary>
		/// Both power events only redo the button state and instructions, so there is no async work
		/// and a completed task is returned.
		/// </summary>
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

		#endregion
	}
}
