/*
 * Drives the maintenance order info panel. It reads the options to decide which rows to show
 * (truck, trip, prices), sets up three searchable rows whose selections go to the options
 * callbacks, and binds the purchase order, notes and work order number inputs to the adapter. The
 * work order number is taken from the options or, failing that, from the invoice repository. It is
 * either editable through an input or shown read-only, depending on the device config and how many
 * invoices remain. Scans from the modal scan view or from hardware go to the scan handler, along
 * with the item types currently allowed. Initialize must run before the properties or scan methods
 * are used, because it creates the inputs and rows they read.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions.MaintenanceWorkOrder;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class MaintenanceOrderInfoComponentController : BaseComponentController<IMaintenanceOrderInfoComponentAdapter, IAdapter>
{
	private readonly IAdapter parentAdapter;
	private readonly IMaintenanceInfoController maintenanceInfoController;
	private readonly MaintenanceInfoOptions maintenanceInfoOptions;
	private readonly INavigationProvider navigationProvider;
	private readonly MaintenanceInfoScanHandler maintenanceInfoScanHandler;
	private readonly MaintenanceInfoItemSpecification maintenanceInfoItemSpec;
	private readonly ValidMaintenanceWorkOrderNumberSpecification maintenanceWorkOrderNumberSpec;
	private readonly InvoiceRepository invoiceRepository;
	private readonly DeviceConfig deviceConfig;
	private Input<string> purchaseOrderInput;
	private Input<ScannedItem> maintenanceWorkOrderNumberInput;
	private Input<string> notesInput;
	/// <summary>
	/// Set only in read-only mode, and stays null in editable mode, where
	/// maintenanceWorkOrderNumberInput holds the value instead.
	/// </summary>
	private ScannedItem maintenanceWorkOrderNumber;
	/// <summary>
	/// Read once in InitializeMaintenanceWorkOrderNumber and never refreshed here. It decides
	/// editability and the out-of-invoices or low-invoices warnings.
	/// </summary>
	private int availableInvoices;

	public MaintenanceOrderInfoComponentController(IMaintenanceOrderInfoComponentAdapter adapter, IAdapter parentAdapter, IMaintenanceInfoController maintenanceInfoController, MaintenanceInfoOptions maintenanceInfoOptions)
		: base(adapter, parentAdapter)
	{
		this.parentAdapter = parentAdapter;
		this.maintenanceInfoController = maintenanceInfoController;
		this.maintenanceInfoOptions = maintenanceInfoOptions;
		navigationProvider = IoC.Resolve<INavigationProvider>();
		maintenanceInfoScanHandler = IoC.Resolve<MaintenanceInfoScanHandler>();
		maintenanceInfoItemSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
		maintenanceWorkOrderNumberSpec = IoC.Resolve<ValidMaintenanceWorkOrderNumberSpecification>();
		invoiceRepository = IoC.Resolve<InvoiceRepository>();
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	public SearchableRowComponentController<Truck> TruckSearchRow { get; private set; }
	public SearchableRowComponentController<Holder> CustomerSearchRow { get; private set; }
	public SearchableRowComponentController<OrderTrip> TripSearchRow { get; private set; }

	public void Initialize()
	{
		// Truck validation in the item spec follows whether the truck row is shown at all.
		maintenanceInfoItemSpec.ShouldValidateTruck = maintenanceInfoOptions.ShowTruck;
		// Runs before the scan handler and rows are configured. It sets availableInvoices, which
		// IsMaintenanceWorkOrderNumberEditable reads from then on.
		InitializeMaintenanceWorkOrderNumber();
		maintenanceInfoScanHandler.AllowTripScans = maintenanceInfoOptions.ShowTrip;
		Adapter.ShowTrip = maintenanceInfoOptions.ShowTrip;
		Adapter.ShowTruck = maintenanceInfoOptions.ShowTruck;
		CustomerSearchRow = new SearchableRowComponentController<Holder>(Adapter.CustomerSearch, parentAdapter, SearchOptions.HoldersForMaintenanceWorkOrder, new SearchableRowConfig<Holder>
		{
			SelectedAction = (holder, keyedIn) =>
			{
				maintenanceInfoOptions.HolderSelected(holder, keyedIn);
			}
		});
		CustomerSearchRow.Initialize();
		TruckSearchRow = new SearchableRowComponentController<Truck>(Adapter.TruckSearch, parentAdapter, SearchOptions.Trucks(), new SearchableRowConfig<Truck>
		{
			SelectedAction = (truck, keyedIn) =>
			{
				maintenanceInfoOptions.TruckSelected(truck, keyedIn);
			}
		});
		TruckSearchRow.Initialize();
		// A required trip gets no None entry, so the user must pick one. Otherwise a None item
		// lets the trip stay empty.
		var options = SearchOptions.MaintenanceOrderTrips(true, maintenanceInfoOptions.IsTripRequired);
		options.NoneItemText = maintenanceInfoOptions.IsTripRequired ? null : LocalizableStrings.None;
		TripSearchRow = new SearchableRowComponentController<OrderTrip>(Adapter.TripSearch, parentAdapter, options, new SearchableRowConfig<OrderTrip>
		{
			SelectedAction = (trip, keyedIn) =>
			{
				maintenanceInfoOptions.TripSelected(trip, keyedIn);
			}
		});
		TripSearchRow.Initialize();
		Adapter.IsShowPricesCheckBoxVisible = maintenanceInfoOptions.IsShowPricesVisible;
		Adapter.ShowPrices = maintenanceInfoOptions.ShowPrices;
		Adapter.ShowPricesChanged = maintenanceInfoOptions.ShowPricesChanged;
		InitializeInputs();
		// Scan is wired last, once the rows and inputs it relies on exist.
		Adapter.Scan = Scan;

	}

	public string PurchaseOrder
	{
		get
		{
			return purchaseOrderInput.Value;
		}
		set
		{
			purchaseOrderInput.Value = value;
		}
	}

	public ScannedItem MaintenanceWorkOrderNumber
	{
		get
		{
			// In read-only mode the input is never created, so the stored field is the only
			// source.
			if (!IsMaintenanceWorkOrderNumberEditable)
				return maintenanceWorkOrderNumber;

			//Return  value from input as the user may have scanned/keyed in a new value
			return maintenanceWorkOrderNumberInput.Value;
		}
		set
		{
			// Editable mode writes through the input. Read-only mode changes only the displayed
			// text and keeps the stored number.
			if (IsMaintenanceWorkOrderNumberEditable)
			{
				maintenanceWorkOrderNumberInput.Value = value;
			}
			else
			{
				//Show scanned value but leave the other value alone
				Adapter.WorkOrderNumber = value.TagValueOrDefault();
			}
		}
	}
	public bool ShowPrices
	{
		set
		{
			Adapter.ShowPrices = value;
		}
	}

	public string Notes
	{
		get
		{
			return notesInput.Value;
		}
		set
		{
			notesInput.Value = value;
		}
	}

	/// <summary>
	/// For reading the values of the view, use the Value property of the actual inputs.
	/// For setting the values of the view, use the properties above.
	/// </summary>
	private void InitializeInputs()
	{
		purchaseOrderInput = new Input<string>(initialValue: null, afterValueChanged: maintenanceInfoOptions.PurchaseOrderChanged);
		Adapter.PurchaseOrderInput = purchaseOrderInput;

		notesInput = new Input<string>(initialValue: null, afterValueChanged: maintenanceInfoOptions.NotesChanged);
		Adapter.NotesInput = notesInput;
	}

	/// <summary>
	/// The options number wins whenever it has a value, and the repository is consulted only when
	/// it is empty and UseInvoiceRepository is set. The field and the adapter are then wired for
	/// either editable or read-only mode. For example, with an empty options number and a
	/// repository that returns a next invoice, that invoice becomes the default tag.
	/// </summary>
	private void InitializeMaintenanceWorkOrderNumber()
	{
		availableInvoices = invoiceRepository.CountInvoicesRemaining();
		ScannedItem defaultMaintenanceWorkOrderNumber = maintenanceInfoOptions.MaintenanceWorkOrderNumber.HasValue() ? ScannedItem.WithTag(maintenanceInfoOptions.MaintenanceWorkOrderNumber) : null;
		if (maintenanceInfoOptions.MaintenanceWorkOrderNumber.DoesNotHaveValue() && maintenanceInfoOptions.UseInvoiceRepository)
		{
			var nextWorkOrderNumberFromRepository = invoiceRepository.GetNextInvoice();
			if (nextWorkOrderNumberFromRepository.HasValue())
				defaultMaintenanceWorkOrderNumber = ScannedItem.WithTag(nextWorkOrderNumberFromRepository);
		}
		if (IsMaintenanceWorkOrderNumberEditable)
		{
			maintenanceWorkOrderNumberInput = new Input<ScannedItem>(defaultMaintenanceWorkOrderNumber, maintenanceInfoOptions.MaintenanceWorkOrderNumberChanged);
			Adapter.WorkOrderNumberInput = maintenanceWorkOrderNumberInput;
			Adapter.ValidateWorkOrderNumber = ValidateMaintenanceWorkOrderNumber;
			Adapter.WorkOrderNumberRequired = true;
			// The options learn the default at once, so their state matches what is shown.
			// lostFocus is false, so an invalid default does not yet raise the invalid-number
			// message.
			maintenanceInfoOptions.MaintenanceWorkOrderNumberChanged?.Invoke(defaultMaintenanceWorkOrderNumber);
			ValidateMaintenanceWorkOrderNumber(maintenanceWorkOrderNumberInput.Value.TagValueOrDefault(), false);
		}
		else
		{
			maintenanceWorkOrderNumber = defaultMaintenanceWorkOrderNumber;
			Adapter.WorkOrderNumber = maintenanceWorkOrderNumber.TagValueOrDefault();
			Adapter.WorkOrderNumberRequired = false;
			maintenanceInfoOptions.MaintenanceWorkOrderNumberChanged?.Invoke(maintenanceWorkOrderNumber);
			ValidateReadOnlyMaintenanceWorkOrderNumber();
		}
	}

	/// <summary>
	/// Checks both stores, since only one of them is used in a given mode.
	/// </summary>
	public bool HasMaintenanceWorkOrderNumber
	{
		get
		{
			return maintenanceWorkOrderNumber != null || maintenanceWorkOrderNumberInput?.Value != null;
		}
	}

	/// <summary>
	/// For example, with UseInvoiceRepository true and AllowUserOverride false, 5 remaining
	/// invoices gives read-only, while 0 invoices makes it editable so a number can be keyed in.
	/// Without UseInvoiceRepository it is always editable.
	/// </summary>
	private bool IsMaintenanceWorkOrderNumberEditable =>
		!maintenanceInfoOptions.UseInvoiceRepository || deviceConfig.AllowUserOverride || availableInvoices == 0;

	/// <summary>
	/// Opens the scan modal with the allowed types. An empty result ends here, and only the first
	/// scanned item is parsed.
	/// </summary>
	private async Task Scan()
	{
		var itemTypes = GetScanItemsType();

		var instructions = GetInstructions(itemTypes);
		var options = new ScanItemsOptions
		{
			Title = LocalizableStrings.ScanAnItemPrompt,
			ItemTypes = itemTypes,
			Instructions = instructions,
			NotifyUserOnSuccess = false,
		};
		var scannedItems = await navigationProvider.ShowModalAsync<System.Collections.Generic.List<ScannedItem>>(parentAdapter, MobileViews.ScanItems, options);
		if (scannedItems.None())
			return;

		await maintenanceInfoScanHandler.ParseScan(scannedItems[0], maintenanceInfoController, itemTypes);
	}

	/// <summary>
	/// The customer ID is always allowed. The work order number is allowed only when editable, and
	/// truck and trip only when their rows are shown. GetInstructions matches on these
	/// combinations.
	/// </summary>
	private ScanItemType[] GetScanItemsType()
	{
		var itemTypes = new System.Collections.Generic.List<ScanItemType>
		{
			ScanItemType.CustomerIdForMaintenance
		};
		if (IsMaintenanceWorkOrderNumberEditable)
		{
			itemTypes.Add(ScanItemType.MaintenanceWorkOrderNumber);
		}
		if (maintenanceInfoOptions.ShowTruck)
		{
			itemTypes.Add(ScanItemType.TruckLocationStr);
		}
		if (maintenanceInfoOptions.ShowTrip)
		{
			itemTypes.Add(ScanItemType.Trip);
		}
		return itemTypes.ToArray();
	}

	/// <summary>
	/// Picks prompt text for the given combination of item types. If no branch matches, it throws
	/// ArgumentOutOfRangeException, so adding a new item type to GetScanItemsType needs a matching
	/// case here.
	/// </summary>
	private string GetInstructions(ScanItemType[] itemTypes)
	{
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerOnly;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber))
		{
			return LocalizableStrings.MaintenanceInfoScanInstruction;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionWithTruck;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerAndTruck;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.Trip))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerTrip;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.Trip))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerMaintenanceNumberTrip;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerMaintenanceNumberTruckTrip;
		}
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr, ScanItemType.Trip))
		{
			return LocalizableStrings.MaintenanceInfoScanInstructionCustomerTruckTrip;
		}

		throw new ArgumentOutOfRangeException(nameof(itemTypes));
	}

	/// <summary>
	/// Validator for the editable number, also passed to the adapter. An empty number clears the
	/// warning. Invoice warnings take priority over clearing it. If the number is invalid and the
	/// field has lost focus, the invalid message overrides everything. For example, with
	/// WarnWhenLowInvoiceQuantityOnDevice at 10 and 3 invoices left, the low message is formatted
	/// with 3. If the number is invalid but focus remains and there is no invoice warning, the
	/// previous warning stays.
	/// </summary>
	private void ValidateMaintenanceWorkOrderNumber(string number, bool lostFocus)
	{
		if (number.DoesNotHaveValue())
		{
			WarningMessage = null;
			return;
		}
		var scannedItem = ScannedItem.WithTag(number, EntryMethod.Manual);
		var isValid = maintenanceWorkOrderNumberSpec.IsSatisfiedBy(scannedItem);
		// The out-of-invoices check must come before the low-quantity check, because 0 also
		// satisfies the second condition.
		if (maintenanceInfoOptions.UseInvoiceRepository && availableInvoices == 0) 
		{
			WarningMessage = LocalizableStrings.DeviceOutofInvoicesErrorMessage;
		}
		else if (maintenanceInfoOptions.UseInvoiceRepository && availableInvoices <= deviceConfig.WarnWhenLowInvoiceQuantityOnDevice)
		{
			WarningMessage = LocalizableStrings.DeviceInvoicesLowErrorMessage.FormatUsing(availableInvoices);
		}
		else if (isValid)
		{
			WarningMessage = null;
		}
		if (!isValid & lostFocus)
		{
			WarningMessage = LocalizableStrings.InvalidMaintenanceWorkOrderNumberErrorMessage;
		}
	}

	/// <summary>
	/// The read-only number is checked with the item spec, not the number spec, and the message
	/// points to support because the user cannot edit it. Invoice warnings are shown only when the
	/// number passes.
	/// </summary>
	private void ValidateReadOnlyMaintenanceWorkOrderNumber()
	{
		if (!maintenanceInfoItemSpec.IsSatisfiedBy(maintenanceWorkOrderNumber))
		{
			// Sets the adapter directly, which has the same effect as the WarningMessage setter.
			Adapter.WarningMessage = LocalizableStrings.InvalidMaintenanceWorkOrderNumberContactSupportErrorMessage;
		}
		else if (maintenanceInfoOptions.UseInvoiceRepository && availableInvoices == 0)
		{
			WarningMessage = LocalizableStrings.DeviceOutofInvoicesErrorMessage;
		}
		else if (maintenanceInfoOptions.UseInvoiceRepository && availableInvoices <= deviceConfig.WarnWhenLowInvoiceQuantityOnDevice)
		{
			WarningMessage = LocalizableStrings.DeviceInvoicesLowErrorMessage.FormatUsing(availableInvoices);
		}
	}

	/// <summary>
	/// A hardware scan is accepted only if the item spec passes. It is then parsed against the
	/// currently allowed types. Otherwise a toast shows the spec's error for that item and the user
	/// gets a failure notification.
	/// </summary>
	public async Task OnHardwareScan(string value, TagType tagType)
	{
		var scannedItem = ScannedItem.FromHardwareScan(value);
		var itemTypes = GetScanItemsType();
		if (maintenanceInfoItemSpec.IsSatisfiedBy(scannedItem))
		{
			await maintenanceInfoScanHandler.ParseScan(scannedItem, maintenanceInfoController, itemTypes);
			return;
		}

		parentAdapter.ShowToast(maintenanceInfoItemSpec.LocalizedErrorMessageFor(scannedItem));
		NotifyUser(false);
	}

	/// <summary>
	/// Write-only, and forwards to the adapter. Setting null clears the shown warning.
	/// </summary>
	public string WarningMessage
	{
		set
		{
			Adapter.WarningMessage = value;
		}
	}
}
