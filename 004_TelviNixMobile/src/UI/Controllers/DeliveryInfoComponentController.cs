using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions.Delivery;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Delivery header fields: customer, truck and trip rows, order number, purchase order and notes.
/// The order number comes from the device's invoice stock when the options ask for it, and is then
/// editable only when the user may override it or the stock is empty.
/// </summary>
public class DeliveryInfoComponentController : BaseComponentController<IDeliveryInfoComponentAdapter, IAdapter>
{
	private readonly IDeliveryInfoController deliveryInfoController;
	private readonly DeliveryInfoOptions deliveryInfoOptions;
	private readonly INavigationProvider navigationProvider;
	private readonly DeliveryInfoScanHandler deliveryInfoScanHandler;
	private readonly DeliveryInfoItemSpecification deliveryInfoItemSpec;
	private readonly ValidDeliveryOrderNumberSpecification deliveryOrderNumberSpec;
	private readonly InvoiceRepository invoiceRepository;
	private readonly DeviceConfig deviceConfig;
	private Input<string> purchaseOrderInput;
	private Input<ScannedItem> orderNumberInput;
	private Input<string> notesInput;
	private ScannedItem orderNumber;
	private int availableInvoices;

	public DeliveryInfoComponentController(IDeliveryInfoComponentAdapter adapter, IAdapter parentAdapter, IDeliveryInfoController deliveryInfoController, DeliveryInfoOptions deliveryInfoOptions)
		: base(adapter, parentAdapter)
	{
		this.deliveryInfoController = deliveryInfoController;
		this.deliveryInfoOptions = deliveryInfoOptions;
		navigationProvider = IoC.Resolve<INavigationProvider>();
		deliveryInfoScanHandler = IoC.Resolve<DeliveryInfoScanHandler>();
		deliveryInfoItemSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
		deliveryOrderNumberSpec = IoC.Resolve<ValidDeliveryOrderNumberSpecification>();
		invoiceRepository = IoC.Resolve<InvoiceRepository>();
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	public SearchableRowComponentController<Truck> TruckSearchRow { get; private set; }
	public SearchableRowComponentController<Holder> CustomerSearchRow { get; private set; }
	public SearchableRowComponentController<OrderTrip> TripSearchRow { get; private set; }

	public void Initialize()
	{
		deliveryInfoItemSpec.ShouldValidateTruck = deliveryInfoOptions.ShowTruck;
		deliveryInfoItemSpec.ShouldValidateTrip = deliveryInfoOptions.ShowTrip;
		deliveryInfoScanHandler.AllowTripScans = deliveryInfoOptions.ShowTrip;
		InitializeOrderNumber();
		Adapter.ShowTrip = deliveryInfoOptions.ShowTrip;
		Adapter.ShowTruck = deliveryInfoOptions.ShowTruck;

		CustomerSearchRow = new SearchableRowComponentController<Holder>(Adapter.CustomerSearch, ParentAdapter, SearchOptions.HoldersForDelivery, new SearchableRowConfig<Holder>
		{
			SelectedAction = (holder, keyedIn) => deliveryInfoOptions.HolderSelected(holder, keyedIn)
		});
		CustomerSearchRow.Initialize();

		TruckSearchRow = new SearchableRowComponentController<Truck>(Adapter.TruckSearch, ParentAdapter, SearchOptions.Trucks(), new SearchableRowConfig<Truck>
		{
			SelectedAction = (truck, keyedIn) => deliveryInfoOptions.TruckSelected(truck, keyedIn)
		});
		TruckSearchRow.Initialize();

		var tripOptions = SearchOptions.OrderTrips(true, deliveryInfoOptions.IsTripRequired);
		// A "None" choice is offered only when a trip is optional.
		tripOptions.NoneItemText = deliveryInfoOptions.IsTripRequired ? null : LocalizableStrings.None;
		TripSearchRow = new SearchableRowComponentController<OrderTrip>(Adapter.TripSearch, ParentAdapter, tripOptions, new SearchableRowConfig<OrderTrip>
		{
			SelectedAction = (trip, keyedIn) => deliveryInfoOptions.TripSelected(trip, keyedIn)
		});
		TripSearchRow.Initialize();

		Adapter.IsShowPricesCheckBoxVisible = deliveryInfoOptions.IsShowPricesVisible;
		Adapter.ShowPrices = deliveryInfoOptions.ShowPrices;
		Adapter.ShowPricesChanged = deliveryInfoOptions.ShowPricesChanged;

		purchaseOrderInput = new Input<string>(null, deliveryInfoOptions.PurchaseOrderChanged);
		Adapter.PurchaseOrderInput = purchaseOrderInput;
		notesInput = new Input<string>(null, deliveryInfoOptions.NotesChanged);
		Adapter.NotesInput = notesInput;

		Adapter.Scan = Scan;
	}

	public string PurchaseOrder
	{
		get => purchaseOrderInput.Value;
		set => purchaseOrderInput.Value = value;
	}

	public string Notes
	{
		get => notesInput.Value;
		set => notesInput.Value = value;
	}

	public bool ShowPrices
	{
		set => Adapter.ShowPrices = value;
	}

	/// <summary>
	/// When the number is not editable, a set value only changes the text shown; the number taken
	/// at initialization is kept.
	/// </summary>
	public ScannedItem OrderNumber
	{
		get => IsOrderNumberEditable ? orderNumberInput.Value : orderNumber;
		set
		{
			if (IsOrderNumberEditable)
			{
				orderNumberInput.Value = value;
			}
			else
			{
				Adapter.OrderNumber = value.TagValueOrDefault();
			}
		}
	}

	public bool HasOrderNumber => OrderNumber.TagValueOrDefault().HasValue();

	/// <summary>
	/// Uses the count read in InitializeOrderNumber.
	/// </summary>
	private bool IsOrderNumberEditable =>
		!deliveryInfoOptions.UseInvoiceRepository || deviceConfig.AllowUserOverride || availableInvoices == 0;

	/// <summary>
	/// An order number given in the options wins; otherwise the next number of the invoice stock is
	/// taken when the options use it.
	/// </summary>
	private void InitializeOrderNumber()
	{
		availableInvoices = deliveryInfoOptions.UseInvoiceRepository ? invoiceRepository.CountInvoicesRemaining() : 0;

		ScannedItem defaultOrderNumber = null;
		if (deliveryInfoOptions.OrderNumber.HasValue())
		{
			defaultOrderNumber = ScannedItem.WithTag(deliveryInfoOptions.OrderNumber);
		}
		else if (deliveryInfoOptions.UseInvoiceRepository)
		{
			var nextInvoice = invoiceRepository.GetNextInvoice();
			if (nextInvoice.HasValue())
			{
				defaultOrderNumber = ScannedItem.WithTag(nextInvoice);
			}
		}

		if (IsOrderNumberEditable)
		{
			orderNumberInput = new Input<ScannedItem>(defaultOrderNumber, deliveryInfoOptions.OrderNumberChanged);
			Adapter.OrderNumberInput = orderNumberInput;
			Adapter.ValidateOrderNumber = ValidateOrderNumber;
			Adapter.OrderNumberRequired = true;
			deliveryInfoOptions.OrderNumberChanged?.Invoke(defaultOrderNumber);
			ValidateOrderNumber(defaultOrderNumber.TagValueOrDefault(), false);
		}
		else
		{
			orderNumber = defaultOrderNumber;
			Adapter.OrderNumber = orderNumber.TagValueOrDefault();
			Adapter.OrderNumberRequired = false;
			deliveryInfoOptions.OrderNumberChanged?.Invoke(orderNumber);
			ValidateReadOnlyOrderNumber();
		}
	}

	/// <summary>
	/// The stock warnings stay even for a valid number; an invalid number is reported once the field
	/// loses focus.
	/// </summary>
	private void ValidateOrderNumber(string number, bool lostFocus)
	{
		if (number.DoesNotHaveValue())
		{
			Adapter.WarningMessage = null;
			return;
		}

		var isValid = deliveryOrderNumberSpec.IsSatisfiedBy(ScannedItem.WithTag(number, EntryMethod.Manual));

		if (deliveryInfoOptions.UseInvoiceRepository && availableInvoices == 0)
		{
			Adapter.WarningMessage = LocalizableStrings.DeviceOutofInvoicesErrorMessage;
		}
		else if (deliveryInfoOptions.UseInvoiceRepository && availableInvoices <= deviceConfig.WarnWhenLowInvoiceQuantityOnDevice)
		{
			Adapter.WarningMessage = LocalizableStrings.DeviceInvoicesLowErrorMessage.FormatUsing(availableInvoices);
		}
		else if (isValid)
		{
			Adapter.WarningMessage = null;
		}

		if (!isValid && lostFocus)
		{
			Adapter.WarningMessage = LocalizableStrings.InvalidDeliveryNumberErrorMessage;
		}
	}

	private void ValidateReadOnlyOrderNumber()
	{
		if (orderNumber != null && !deliveryOrderNumberSpec.IsSatisfiedBy(ScannedItem.Clone(orderNumber)))
		{
			Adapter.WarningMessage = LocalizableStrings.InvalidDeliveryNumberErrorMessage;
		}
		else if (deliveryInfoOptions.UseInvoiceRepository && availableInvoices <= deviceConfig.WarnWhenLowInvoiceQuantityOnDevice)
		{
			Adapter.WarningMessage = LocalizableStrings.DeviceInvoicesLowErrorMessage.FormatUsing(availableInvoices);
		}
	}

	private async Task Scan()
	{
		var itemTypes = GetScanItemTypes();
		var options = new ScanItemsOptions
		{
			Title = LocalizableStrings.ScanAnItemPrompt,
			ItemTypes = itemTypes,
			Instructions = GetInstructions(itemTypes),
			NotifyUserOnSuccess = false
		};

		var scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, options);

		// Only the first scanned item is used.
		if (scannedItems.None())
		{
			return;
		}

		await deliveryInfoScanHandler.ParseScan(scannedItems[0], deliveryInfoController, itemTypes);
	}

	/// <summary>
	/// The customer is always scannable; the order number only while it can be edited.
	/// </summary>
	private ScanItemType[] GetScanItemTypes()
	{
		var itemTypes = new List<ScanItemType> { ScanItemType.CustomerIdForDelivery };

		if (IsOrderNumberEditable)
		{
			itemTypes.Add(ScanItemType.OrderNumber);
		}

		if (deliveryInfoOptions.ShowTruck)
		{
			itemTypes.Add(ScanItemType.TruckLocationStr);
		}

		if (deliveryInfoOptions.ShowTrip)
		{
			itemTypes.Add(ScanItemType.Trip);
		}

		return itemTypes.ToArray();
	}

	private static string GetInstructions(ScanItemType[] itemTypes)
	{
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerOnly;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber))
			return LocalizableStrings.DeliveryInfoScanInstruction;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr))
			return LocalizableStrings.DeliveryInfoScanInstructionWithTruck;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerAndTruck;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.Trip))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerTrip;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.Trip))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerDeliveryNumberTrip;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerDeliveryNumberTruckTrip;
		if (itemTypes.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr, ScanItemType.Trip))
			return LocalizableStrings.DeliveryInfoScanInstructionCustomerTruckTrip;

		throw new ArgumentOutOfRangeException(nameof(itemTypes));
	}

	/// <summary>
	/// A scan failing the delivery info specification shows its message and is not parsed.
	/// </summary>
	public async Task OnHardwareScan(string value, TagType tagType)
	{
		var scannedItem = ScannedItem.FromHardwareScan(value);
		deliveryInfoItemSpec.ShouldValidateOrderNumber = IsOrderNumberEditable;

		if (deliveryInfoItemSpec.IsSatisfiedBy(scannedItem))
		{
			await deliveryInfoScanHandler.ParseScan(scannedItem, deliveryInfoController, GetScanItemTypes());
			return;
		}

		ParentAdapter.ShowToast(deliveryInfoItemSpec.LocalizedErrorMessageFor(scannedItem));
		NotifyUser(false);
	}
}
