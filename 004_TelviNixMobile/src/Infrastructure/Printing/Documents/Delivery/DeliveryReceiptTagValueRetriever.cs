/*
 * Resolves the text printed for each tag of a delivery receipt template from a delivery action
 * and, optionally, a per-row context such as a line item, asset, asset group, hard good, service
 * item, payment or guide number. The plain GetTagValue checks order-derived values first, then the
 * shared CommonTagValueSource, then its own switch, and finally returns the tag's literal
 * TextToPrint. The context overload dispatches on the context type to a specialised resolver, and
 * each resolver hands unrecognised tags back to the plain lookup. The instance keeps lazily filled
 * lookup caches and a HasBulkDeliveriesSection flag that several totals read. Resolving order tags
 * can also write a sales point identifier and delivery counter onto the order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Services.Dpy;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;

/// <summary>
/// Subclasses supply only the AssetFormatter used to lay out identifier lists. An instance is meant
/// to be reused across all tags of a receipt: its caches are keyed by product code or location id,
/// are never cleared, and so hold their first answer for the instance's whole lifetime.
/// </summary>
public abstract class DeliveryReceiptTagValueRetriever : ITagValueRetriever<BaseDeliveryAction>
{
	private readonly CompositeProductCodeConfiguration compositeProductCodeConfiguration;
	private readonly ICustomInfoRepository customInfoRepository;
	private readonly CommonTagValueSource<BaseDeliveryAction> commonTagValueSource;
	private readonly DeliveriesService deliveriesService;
	private readonly DeviceConfig deviceConfig;
	private readonly ILocationRepository locationRepository;
	private readonly IPreferencesManager preferencesManager;
	private readonly IUnitOfMeasureConverterService unitOfMeasureConverterService;
	private readonly IEventTracker eventTracker;
	private readonly string userDisplayName;
	private readonly CurrencyConfiguration paymentCurrencies;
	/// <summary>
	/// Composite product codes built on first request by GetCompositeProductCodeValueFor, keyed by
	/// product code id.
	/// </summary>
	private readonly Dictionary<int, CompositeProductCode> compositeProductCodeMap = new Dictionary<int, CompositeProductCode>();
	/// <summary>
	/// Proper shipping names keyed by product code id; the fallback name is cached too, so the
	/// repository is queried once per product code.
	/// </summary>
	private readonly Dictionary<int, string> properShippingNameByProductCodeMap = new Dictionary<int, string>();
	/// <summary>
	/// Sales point identifiers keyed by location TId; a null lookup result is stored as well, so a
	/// missing value is not queried again.
	/// </summary>
	private readonly IDictionary<int, string> salesPointIdentifierMap = new Dictionary<int, string>();
	/// <summary>
	/// Delivery counters keyed by location TId; like the sales point map, it also stores null
	/// results.
	/// </summary>
	private readonly IDictionary<int, int?> deliveryCounterMap = new Dictionary<int, int?>();

	/// <summary>
	/// When set, bulk delivery entries are subtracted from the delivered item count and left out of
	/// the unique-asset count and the asset lists. It defaults to false and must be set before tags
	/// are resolved, because the counts read it at call time.
	/// </summary>
	public bool HasBulkDeliveriesSection { get; set; }

	/// <summary>
	/// Used by the barcode, serial number and full identifier formatters to turn a group of asset
	/// entries into printable text.
	/// </summary>
	public abstract IAssetFormatter AssetFormatter { get; }

	protected DeliveryReceiptTagValueRetriever(IPreferencesManager preferencesManager,
		DeliveriesService deliveriesService,
		ILocationRepository locationRepository,
		IUnitOfMeasureConverterService unitOfMeasureConverterService,
		IEventTracker eventTracker,
		ICustomInfoRepository customInfoRepository,
		IDeviceConfigManager deviceConfigManager,
		CommonTagValueSource<BaseDeliveryAction> commonTagValueSource)
	{
		this.customInfoRepository = customInfoRepository;
		this.commonTagValueSource = commonTagValueSource;
		this.deliveriesService = deliveriesService;
		this.locationRepository = locationRepository;
		this.preferencesManager = preferencesManager;
		this.eventTracker = eventTracker;
		this.unitOfMeasureConverterService = unitOfMeasureConverterService;
		// The display name is read once here, so DeliveredBy and DriverName print the user who was
		// signed in when this instance was built.
		var authenticationSession = preferencesManager.AuthenticationSession;
		userDisplayName = authenticationSession.UserDisplayName;
		
		// The device configuration is captured once; pausing, secondary unit of measure, owner
		// flag and printing options are all read from this snapshot rather than from the manager's
		// later values.
		deviceConfig = deviceConfigManager.Current;
		compositeProductCodeConfiguration = CompositeProductCodeConfiguration.CreateFrom(deviceConfig);
		paymentCurrencies = CurrencyConfiguration.PaymentCurrencies;
	}

	/// <summary>
	/// A null tag or null action yields an empty string. Order values win over every later source:
	/// for a DeliveryAction with an order, HolderName and PurchaseOrder come from the order
	/// dictionary, and the switch branches for those tags run only when there is no order or the
	/// action is not a DeliveryAction. The order dictionary is rebuilt on each call.
	/// </summary>
	public string GetTagValue(ITemplateTag templateTag, BaseDeliveryAction action)
	{
		if (templateTag == null || action == null)
			return string.Empty;

		var tagType = templateTag.TagType;

		if (GetOrderValues(templateTag.FormatString, action).TryGetValue(tagType, out var tagValue))
			return tagValue;

		// The shared source is asked only after the order values, so any tag it handles that also
		// appears in the order dictionary takes the order's value.
		if (commonTagValueSource.TryGetTagValue(templateTag, action, out tagValue))
			return tagValue;

		// Branches that break, and any tag type not listed, fall through to the tag's literal
		// TextToPrint at the end of the method.
		switch (tagType)
		{
			// ServiceItems shares this branch with Signature. A signature tag gets the raw
			// signature bytes attached as a side effect, and the printed text is the signer's
			// name.
			case TemplateTagTypes.ServiceItems:
			case TemplateTagTypes.Signature:
				if (templateTag is SignatureTemplateTag signatureTag)
					signatureTag.ImageBytes = action.SignatureData?.Bytes;
					
				return action.SignersName;
			case TemplateTagTypes.SignatureImage:
				// With no signature data, or data without content, a fixed empty-signature
				// placeholder is returned instead of encoding the bytes.
				return action.SignatureData == null || !action.SignatureData.HasContent ? PrintConstants.EmptySignatureBase64 : Convert.ToBase64String(action.SignatureData.Bytes);
			case TemplateTagTypes.Barcode:
			case TemplateTagTypes.QrCode:
				// The tag's TextToPrint is read as a property name on the action's runtime type;
				// for example, TextToPrint "SignersName" prints the action's SignersName value. An
				// unknown name or a null value prints nothing.
				return GetRecordProperty(action, templateTag.TextToPrint);
			case TemplateTagTypes.DpyCdc:
				// The Dpy tags read one response object that is stored in the action data; if it
				// is absent, each of them prints an empty string.
				return GetDpyResponse(action)?.CodigoControl ?? string.Empty;
			case TemplateTagTypes.DpyNumeroComprobante:
				return GetDpyResponse(action)?.EffectiveNumeroComprobante ?? string.Empty;
			case TemplateTagTypes.DpyTimbrado:
				return GetDpyResponse(action)?.NumeroTimbrado ?? string.Empty;
			case TemplateTagTypes.DpyInicioVigencia:
				return deviceConfig.TaxAuthorizationNumberStartDate ?? string.Empty;
			case TemplateTagTypes.DpyRucEmisor:
				return deviceConfig.RucCompany ?? string.Empty;
			case TemplateTagTypes.DpyReceiverAddress:
				// Receiver address and city come from the holder as mapped by
				// HolderMapper.ToInput, so they match what that mapper produces for the same
				// holder.
				return action.Holder != null
					? TelviNix.Mobile.Core.Services.Dpy.Mappers.HolderMapper.ToInput(action.Holder).Address
					: string.Empty;
			case TemplateTagTypes.DpyReceiverCity:
				return action.Holder != null
					? TelviNix.Mobile.Core.Services.Dpy.Mappers.HolderMapper.ToInput(action.Holder).CityName
					: string.Empty;
			case TemplateTagTypes.DpyQrCode:
				return GetDpyResponse(action)?.Qr ?? string.Empty;
			case TemplateTagTypes.ReturnedNotScannedAssets:
				// With no not-scanned returns this prints nothing; otherwise control breaks out
				// and the tag's literal TextToPrint is printed, so the text only appears when such
				// entries exist.
				if (action.NotScannedAssets.None(a => a.IsReturn))
					return string.Empty;
				break;
			case TemplateTagTypes.DeliveredNotScannedAssets:
				if (action.NotScannedAssets.None(a => a.IsShip))
					return string.Empty;
				break;
			case TemplateTagTypes.Invoice:
				// Only a DeliveryAction has an invoice control string; other action types print an
				// empty string.
				return (action as DeliveryAction)?.ControlStr ?? string.Empty;
			case TemplateTagTypes.PurchaseOrder:
				return action.GetActionData<string>(ActionDataType.PurchaseOrder);
			case TemplateTagTypes.HolderStr:
				return action.Holder != null ? action.Holder.MId : string.Empty;
			case TemplateTagTypes.HolderName:
				return GetHolderNameFromAction(action);
			case TemplateTagTypes.PaymentNotes:
				return (action as DeliveryAction)?.Order?.PaymentCollectionComments;
			case TemplateTagTypes.DeliveredBy:
				return userDisplayName;
			case TemplateTagTypes.DeliveredDate:
				return GetDeliveredDate(action.PrintedDate, action.Finished, templateTag.FormatString);
			case TemplateTagTypes.RecordNote:
				return action.GetActionData<string>(ActionDataType.RecordNotes);
			case TemplateTagTypes.TotalDeliveredAssetCount:
				// For this tag and the other total tags below, a TotalByOwnerFlagTag restricts the
				// count to one owner flag, and a plain tag counts across all owner flags.
				return templateTag is TotalByOwnerFlagTag totalByOwnerFlagTag
					? GetDeliveredItemsCount(action, totalByOwnerFlagTag.OwnerFlagId)
					: GetDeliveredItemsCount(action);
			case TemplateTagTypes.TotalReturnedAssetCount:
				return templateTag is TotalByOwnerFlagTag returnedByOwnerFlagTag
					? GetReturnedAssetsCount(action, returnedByOwnerFlagTag.OwnerFlagId)
					: GetReturnedAssetsCount(action);
			case TemplateTagTypes.DnsItemCount:
				return templateTag is TotalByOwnerFlagTag dnsCountByOwnerTag
					? GetDnsItemCount(action, dnsCountByOwnerTag.OwnerFlagId)
					: GetDnsItemCount(action);
			case TemplateTagTypes.RnsItemCount:
				// Summed inline from not-scanned return quantities only; unlike
				// TotalReturnedAssetCount, it adds neither scanned returns nor previously
				// delivered quantities.
				return templateTag is TotalByOwnerFlagTag totalRnsCountByOwnerTag
					? action.NotScannedAssets.Where(a => a.IsReturn && a.OrderItemOwnerFlag?.Id == totalRnsCountByOwnerTag.OwnerFlagId).Sum(a => a.Quantity).ToString(CultureInfo.InvariantCulture)
					: action.NotScannedAssets.Where(a => a.IsReturn).Sum(a => a.Quantity).ToString(CultureInfo.InvariantCulture);
			case TemplateTagTypes.TotalDeliveredUniqueAssetCount:
				return templateTag is TotalByOwnerFlagTag totalDeliveredUniqueAssetsByOwnerTag
					? GetTotalDeliveredUniqueAssetsCount(action, totalDeliveredUniqueAssetsByOwnerTag.OwnerFlagId)
					: GetTotalDeliveredUniqueAssetsCount(action);
			case TemplateTagTypes.TotalReturnedUniqueAssetCount:
				return templateTag is TotalByOwnerFlagTag totalReturnedUniqueAssetsByOwnerTag
					? GetTotalReturnedUniqueAssetsCount(action, totalReturnedUniqueAssetsByOwnerTag.OwnerFlagId)
					: GetTotalReturnedUniqueAssetsCount(action);
			case TemplateTagTypes.AllDeliveredAssets:
				return GetAllUniqueAssets(action, true);
			case TemplateTagTypes.AllReturnedAssets:
				return GetAllUniqueAssets(action, false);
			case TemplateTagTypes.RecordLotsAll:
				return GetRecordLots(action, true, true);
			case TemplateTagTypes.RecordAssetLots:
				return GetRecordLots(action, true, false);
			case TemplateTagTypes.RecordHardGoodLots:
				return GetRecordLots(action, false, true);
			case TemplateTagTypes.RecordLotsAllWithAssets:
				return GetRecordLotsAllWithAssets(action);
			case TemplateTagTypes.BranchLocation:
				return GetOriginLocation(action)?.Name;
			case TemplateTagTypes.Truck:
				return action.Truck?.Name;
			case TemplateTagTypes.SignerName:
				var signersName = action.SignersName;
				// An empty signer name prints nothing rather than a bare label.
				return !signersName.HasValue() ? string.Empty : $"{LocalizableStrings.SignerName}: {signersName}";
			case TemplateTagTypes.TripNumber:
				return GetTripNumber(action);
			case TemplateTagTypes.DriverName:
				return userDisplayName;
			case TemplateTagTypes.BranchLocationMId:
				return GetOriginLocation(action)?.MId ?? string.Empty;
			case TemplateTagTypes.CustomerTaxId:
				return action.Holder?.GetCustomInfoDisplayValue(CustomInfo.KnownTypes.CustomerTaxId);
			case TemplateTagTypes.SippCustomerCode:
				return action.Holder?.GetCustomInfoDisplayValue(CustomInfo.KnownTypes.SippCustomerCode);
			case TemplateTagTypes.TransporterTaxId:
				return action.Truck?.GetCustomInfoDisplayValue(CustomInfo.KnownTypes.TransporterTaxId);
			case TemplateTagTypes.TransporterCompanyName:
				return action.Truck?.GetCustomInfoDisplayValue(CustomInfo.KnownTypes.TransporterCompanyName);
			case TemplateTagTypes.VehiclePlate:
				return action.Truck?.GetCustomInfoDisplayValue(CustomInfo.KnownTypes.VehiclePlate);
			case TemplateTagTypes.CustomInfo:
				// The ItemIdentifier chooses which entity's id is written onto the tag;
				// InventoryLocationId falls back to the session truck when no inventory location
				// is set. For any other identifier, ItemId is left as it already is on the tag.
				if (templateTag is CustomInfoHtmlTemplateTag customInfoHtmlTemplateTag)
				{
					if (customInfoHtmlTemplateTag.ItemIdentifier == "BranchLocationId")
						customInfoHtmlTemplateTag.ItemId = GetOriginLocation(action)?.TId ?? 0;
					else if (customInfoHtmlTemplateTag.ItemIdentifier == "HolderId")
						customInfoHtmlTemplateTag.ItemId = action.Holder?.TId ?? 0;
					else if (customInfoHtmlTemplateTag.ItemIdentifier == "TruckId")
						customInfoHtmlTemplateTag.ItemId = preferencesManager.AuthenticationSession.Truck?.TId ?? 0;
					else if (customInfoHtmlTemplateTag.ItemIdentifier == "InventoryLocationId")
						customInfoHtmlTemplateTag.ItemId = preferencesManager.AuthenticationSession.InventoryLocation?.TId ?? preferencesManager.AuthenticationSession.Truck?.TId ?? 0;

					// An id of zero means no entity was found, and the tag prints empty instead of
					// querying custom info.
					if (customInfoHtmlTemplateTag.ItemId > 0)
						return GetFirstCustomInfoStringValueFor(customInfoHtmlTemplateTag.ItemId, customInfoHtmlTemplateTag.TypeId, string.Empty);
				}

				return string.Empty;
			case TemplateTagTypes.GrandTotal:
				// Each of the three total tags recomputes all totals from the line items; only the
				// requested part is returned.
				if (!TryGetTotals(action, out var totals))
					return string.Empty;

				return totals.grandTotal;
			case TemplateTagTypes.TaxTotal:
				if (!TryGetTotals(action, out var taxTotals))
					return string.Empty;

				return taxTotals.taxTotal;
			case TemplateTagTypes.SubTotal:
				if (!TryGetTotals(action, out var subTotals))
					return string.Empty;

				return subTotals.subTotal;
			case TemplateTagTypes.TaxRate:
				if (!GetTaxRate(action, out var taxRate))
					return string.Empty;

				// Null rates are already filtered out by GetTaxRate, so the null check here only
				// guards the formatting call.
				return taxRate?.Normalize() ?? string.Empty;
			case TemplateTagTypes.TotalPaymentAmount:
				return GetTotalPaymentAmount(action);
			case TemplateTagTypes.CarrierName:
				return GetCarrierName(action);
			case TemplateTagTypes.CarrierTaxId:
				return GetCarrierTaxId(action);
			case TemplateTagTypes.CompanyTaxId:
				return GetCompanyTaxId(action);
			case TemplateTagTypes.TotalDeliveredPackQuantity:
				// Pack counts count entries flagged as pack or bundle, not the quantities packed
				// inside them.
				return action.Assets.Count(ae => ae.IsPackOrBundle && ae.IsShip).ToInvariantString();
			case TemplateTagTypes.TotalDeliveredQuantityIncludingPackedAssets:
				return GetTotalQuantityIncludingPackedAssets(action, true);
			case TemplateTagTypes.TotalReturnedPackQuantity:
				return action.Assets.Count(ae => ae.IsPackOrBundle && ae.IsReturn).ToInvariantString();
			case TemplateTagTypes.TotalReturnedQuantityIncludingPackedAssets:
				return GetTotalQuantityIncludingPackedAssets(action, false);
			// These tags are recognised but always print nothing, so their literal TextToPrint
			// never appears.
			case TemplateTagTypes.Building:
			case TemplateTagTypes.Room:
			case TemplateTagTypes.Person:
			case TemplateTagTypes.Carrier:
			case TemplateTagTypes.CarrierTrackingNumber:
				return string.Empty;
		}

		return templateTag.TextToPrint;
	}

	/// <summary>
	/// The custom info helpers take the first record the repository returns for an item id and type
	/// id; a missing record gives the supplied default.
	/// </summary>
	private string GetFirstCustomInfoStringValueFor(int itemId, int typeId, string defaultValue = null)
		=> GetFirstCustomInfoFor(itemId, typeId)?.Value ?? defaultValue;

	private int? GetFirstCustomInfoIntegerValueFor(int itemId, int typeId, int? defaultValue = null)
		=> GetFirstCustomInfoFor(itemId, typeId)?.IntegerValue ?? defaultValue;

	private CustomInfo GetFirstCustomInfoFor(int itemId, int typeId, string defaultValue = null)
		=> customInfoRepository.GetByItemIdAndTypeId(itemId, typeId).FirstOrDefault();

	/// <summary>
	/// Null tag gives empty; null context falls back to the action-level lookup. The first matching
	/// arm in the switch wins, and unknown context types are resolved as if no context were given.
	/// </summary>
	public string GetTagValue<T>(ITemplateTag templateTag, BaseDeliveryAction action, T context)
	{
		if (templateTag == null)
			return string.Empty;

		if (context == null)
			return GetTagValue(templateTag, action);

		return context switch
		{
			OrderLineItem lineItem => GetLineItemTagValue(templateTag, action, lineItem),
			AssetEntryBase assetEntry => GetAssetTagValue(templateTag, action, assetEntry),
			DeliveryReceiptTemplateTagContextRepository.NotScannedByAssetTypeGroup notScannedByAssetTypeGroup => GetNotScannedsByTypeSummaryTagValue(templateTag, action, notScannedByAssetTypeGroup),
			IGrouping<ProductCode, AssetEntryBase> assetEntryGroup => GetAssetsByProductCodeTagValue(templateTag, action, assetEntryGroup),
			HardGoodEntry hardGoodEntry => GetHardGoodsByProductCodeTagValue(templateTag, action, hardGoodEntry),
			ServiceItemEntry serviceItemEntry => GetServiceItemsByProductCodeTagValue(templateTag, action, serviceItemEntry),
			Payment payment => GetPaymentTagValue(templateTag, action, payment),
			DeliveryGuideNumber guideNumber => GetDeliveryGuideNumberTagValue(templateTag, action, guideNumber),
			CompositeProductCodeLineItem compositeProductCodeLineItem => GetLineItemTagValue(templateTag, action, compositeProductCodeLineItem),
			_ => GetTagValue(templateTag, action)
		};
	}

	/// <summary>
	/// Resolves per-line-item tags for an order line; any tag not handled here goes through the
	/// full action-level lookup, so header tags still work inside line item rows.
	/// </summary>
	private string GetLineItemTagValue(ITemplateTag templateTag, BaseDeliveryAction action, OrderLineItem lineItem)
	{
		switch (templateTag.TagType)
		{
			case TemplateTagTypes.PCode:
				return lineItem.GetCode();
			case TemplateTagTypes.PDesc:
				// Missing descriptions print a localised placeholder instead of an empty cell.
				return lineItem.GetDescription().ValueOr(LocalizableStrings.NoDescriptionAvailable);
			case TemplateTagTypes.PCodeShortDesc:
				return lineItem.GetShortDescription().ValueOr(LocalizableStrings.NoDescriptionAvailable);
			case TemplateTagTypes.PCodeCatName:
				return lineItem.ProductCode?.AssetCategoryName ?? string.Empty;
			case TemplateTagTypes.PCodeGroupName:
				return lineItem.ProductCode?.AssetGroupName ?? string.Empty;
			case TemplateTagTypes.PCodeAssetTypeName:
				return lineItem.ProductCode?.AssetTypeName ?? string.Empty;
			case TemplateTagTypes.Own:
				return lineItem.OrderItemOwnerFlag?.DisplayCode.ValueOr(string.Empty) ?? string.Empty;
			case TemplateTagTypes.OwnPrintDesc:
				return lineItem.OrderItemOwnerFlag?.PrintDescription.ValueOr(string.Empty) ?? string.Empty;
			case TemplateTagTypes.OwnAccountingCode:
				return lineItem.OrderItemOwnerFlag?.AccountingCode.ValueOr(string.Empty) ?? string.Empty;
			case TemplateTagTypes.OrderQty:
				return lineItem.OrderedQuantityTotal.Normalize();
			case TemplateTagTypes.DeliverQty:
				// Order charge and service item lines always show a delivered quantity of 1; other
				// lines include quantities delivered on earlier, paused visits.
				return !lineItem.IsOrderChargeLineItem && !lineItem.IsServiceItemLineItem
					? lineItem.TotalShipQuantityWithPrevious.Normalize()
					: 1.ToInvariantString();
			case TemplateTagTypes.ReturnQty:
				return lineItem.TotalReturnQuantityWithPrevious.ToInvariantString();
			case TemplateTagTypes.HazMat:
				// Both values are joined with a single space; with no product code the cell is
				// empty.
				return lineItem.ProductCode != null ? $"{lineItem.ProductCode.UNHazardIdentifier} {lineItem.ProductCode.UNNumber}" : string.Empty;
			case TemplateTagTypes.UNNumber:
				return lineItem.ProductCode != null ? lineItem.ProductCode.UNNumber : string.Empty;
			case TemplateTagTypes.UNHazardClass:
				return lineItem.ProductCode != null ? lineItem.ProductCode.UNHazardIdentifier : string.Empty;
			case TemplateTagTypes.LineItemComments:
				return lineItem.Comments;
			case TemplateTagTypes.Lots:
				return GetLineItemLots(action, lineItem);
			case TemplateTagTypes.LineItemExpirationDates:
				return GetLineItemExpirationDates(action, lineItem);
			case TemplateTagTypes.LineItemSubTotal:
				return GetLineItemSubTotal(action, lineItem);
			case TemplateTagTypes.LineItemUnitPrice:
				return GetLineItemUnitPrice(action, lineItem);
			case TemplateTagTypes.Volume:
				return GetLineItemVolume(action, lineItem);
			case TemplateTagTypes.HardGoodUnitOfMeasure:
				return GetHardGoodUnitOfMeasure(lineItem);
			case TemplateTagTypes.CompositeProductCodeCapacity:
				var compositeProductCode = lineItem.CompositeProductCode;
				// With capacity 2.5 this prints "2.500" (three decimals, current culture); with no
				// composite product code it returns null.
				return compositeProductCode == null ? null : $"{compositeProductCode.Capacity:F3}";
			case TemplateTagTypes.CompositeProductCodeCapacityUnitOfMeasure:
				return lineItem.CompositeProductCode?.CapacityUnitOfMeasure;
			case TemplateTagTypes.CompositeProductCodeCoreDescription:
				return GetCoreCompositeProductCodeDescriptionFor(lineItem);
			case TemplateTagTypes.CompositeProductCodeCoreName:
				return GetCoreCompositeProductCodeNameFor(lineItem);
			case TemplateTagTypes.CompositeProductCodeTotalVolumeDelivered:
				return GetTotalVolumeDeliveredForCompositeProductCode(lineItem);
			case TemplateTagTypes.DeliveredPackQuantity:
				return lineItem.DeliveredPackQuantity.ToInvariantString();
			case TemplateTagTypes.DeliveredQuantityIncludingPackedAssets:
				return lineItem.DeliveredQuantityIncludingPackedAssets.Normalize();
			case TemplateTagTypes.ReturnedPackQuantity:
				return lineItem.ReturnedPackQuantity.ToInvariantString();
			case TemplateTagTypes.ReturnedQuantityIncludingPackedAssets:
				return lineItem.ReturnedQuantityIncludingPackedAssets.Normalize();
			case TemplateTagTypes.ProperShippingName:
				return GetProperShippingName(lineItem.ProductCode);
			default:
				return GetTagValue(templateTag, action);
		}
	}

	/// <summary>
	/// Composite line items handle only the lots-with-components tag themselves; everything else
	/// goes to the action-level lookup, not to the order line resolver.
	/// </summary>
	private string GetLineItemTagValue(ITemplateTag templateTag, BaseDeliveryAction action, CompositeProductCodeLineItem lineItem)
	{
		if (templateTag.TagType == TemplateTagTypes.LineItemLotsWithProductCodeComponents)
			return lineItem.LotsWithDeliveredVolumes;

		return GetTagValue(templateTag, action);
	}

	/// <summary>
	/// Resolution runs in three stages: scanned-asset fields for AssetEntry, then product code and
	/// lot tags for any entry, then volume tags for bulk tank ships. Any tag still unresolved falls
	/// back to the action-level lookup.
	/// </summary>
	public string GetAssetTagValue(ITemplateTag templateTag, BaseDeliveryAction action, AssetEntryBase asset)
	{
		if (asset is AssetEntry assetEntry)
		{
			switch (templateTag.TagType)
			{
				case TemplateTagTypes.Barcode:
				case TemplateTagTypes.AssetBarcode:
					return assetEntry.TagForDisplay;
				case TemplateTagTypes.AssetSerialNumber:
					return assetEntry.SerialNumber;
				case TemplateTagTypes.AssetLotNumber:
					return assetEntry.LotNumber;
				case TemplateTagTypes.AssetExpirationDate:
					// DateTime.MinValue is treated as no date. An empty format string defaults to
					// the short date pattern "d".
					return assetEntry.ExpDate.HasValue && assetEntry.ExpDate.Value > DateTime.MinValue
						? assetEntry.ExpDate?.ToString(string.IsNullOrEmpty(templateTag.FormatString) ? "d" : templateTag.FormatString)
						: string.Empty;
			}
		}

		switch (templateTag.TagType)
		{
			case TemplateTagTypes.AssetProductCode:
				// A bulk tank entry with an item number for bulk fills prints that number instead
				// of the product code name.
				return asset is BulkTankEntry bulkTankEntry && bulkTankEntry.ItemNumberForBulkFills.HasValue()
					? bulkTankEntry.ItemNumberForBulkFills
					: asset.ProductCode?.Name;
			case TemplateTagTypes.AssetProductCodeShortDesc:
				return asset.ProductCode?.ShortDescription;
			// Scanned assets already returned their lot in the first stage, so this branch serves
			// other entry types. A not-scanned ship looks up its lots by product code, owner flag
			// and line number, and prints them joined with ", ". If it finds none, it falls back
			// to the action-level lookup.
			case TemplateTagTypes.AssetLotNumber:
				if (asset is NotScannedAssetEntry notScannedAssetEntry && asset.IsShip)
				{
					var lotsForLineItem = GetNsOrHardGoodLots(action, notScannedAssetEntry.ProductCode.Id, notScannedAssetEntry.OrderItemOwnerFlag?.Id, notScannedAssetEntry.LineNumber, false);
					if (lotsForLineItem != null && lotsForLineItem.Any())
						return string.Join(", ", lotsForLineItem);
				}

				break;
		}

		// Volume tags apply only to bulk tanks being shipped; a returned tank falls back to the
		// action-level lookup.
		if (asset is BulkTankEntry bulkTankEntry1 && asset.IsShip)
		{
			switch (templateTag.TagType)
			{
				case TemplateTagTypes.AssetVolume:
					return bulkTankEntry1.VolumeReading?.VolumeFilled.ToCultureString();
				case TemplateTagTypes.AssetVolumeUnitOfMeasure:
					return bulkTankEntry1.VolumeUnitOfMeasure?.Code;
				case TemplateTagTypes.AssetVolumeWithUnitOfMeasure:
					return $"{bulkTankEntry1.VolumeReading?.VolumeFilled.ToCultureString()} {bulkTankEntry1.VolumeUnitOfMeasure?.Code}";
			}
		}

		return GetTagValue(templateTag, action);
	}

	/// <summary>
	/// Summarises not-scanned entries grouped by asset type; the totals use invariant formatting.
	/// </summary>
	public string GetNotScannedsByTypeSummaryTagValue(ITemplateTag templateTag, BaseDeliveryAction action, DeliveryReceiptTemplateTagContextRepository.NotScannedByAssetTypeGroup nsGroup)
	{
		return templateTag.TagType switch
		{
			TemplateTagTypes.NotScannedItem => nsGroup.AssetType.FullName,
			TemplateTagTypes.LineItemDNSTotal => nsGroup.DeliveredTotal.ToString(CultureInfo.InvariantCulture),
			TemplateTagTypes.LineItemRNSTotal => nsGroup.ReturnedTotal.ToString(CultureInfo.InvariantCulture),
			_ => GetTagValue(templateTag, action),
		};
	}

	/// <summary>
	/// Resolves tags for a group of asset entries that share one product code.
	/// </summary>
	public string GetAssetsByProductCodeTagValue(ITemplateTag templateTag, BaseDeliveryAction action, IGrouping<ProductCode, AssetEntryBase> productCodeGroup)
	{
		var productCode = productCodeGroup.Key;

		switch (templateTag.TagType)
		{
			case TemplateTagTypes.PCode:
				return productCode.Name;
			case TemplateTagTypes.PDesc:
				return productCode.GetDescription();
			case TemplateTagTypes.ItemQuantity:
				// Each scanned AssetEntry counts as one and each not-scanned entry adds its
				// Quantity; entries of neither type add nothing. For example, 3 scanned plus a
				// not-scanned quantity of 2 gives "5".
				var quantity = productCodeGroup.OfType<AssetEntry>().Count() + productCodeGroup.OfType<NotScannedAssetEntry>().Sum(ns => ns.Quantity);
				return quantity.ToString(CultureInfo.InvariantCulture);
			case TemplateTagTypes.ItemUnitOfMeasure:
				// The cylinder abbreviation is printed only when the group has entries.
				return productCodeGroup.Any() ? LocalizableStrings.CylinderUnitOfMeasureAbbreviation : string.Empty;
			case TemplateTagTypes.UNNumber:
				return productCode.UNNumber;
			case TemplateTagTypes.UNHazardClass:
				return productCode.UNHazardIdentifier;
			case TemplateTagTypes.ItemIdentifiers:
				return FormatBarcodes(templateTag, action, productCodeGroup.ToArray());
			case TemplateTagTypes.ItemSerialNumbers:
				return FormatSerialNumbers(templateTag, action, productCodeGroup.ToArray());
			case TemplateTagTypes.FullItemIdentifiers:
				return FormatFullIdentifiers(templateTag, action, productCodeGroup.ToArray());
			case TemplateTagTypes.LineItemComments:
				return GetFirstLineItemCommentsFor(productId: productCode.Id, action, predicate: oli => oli.IsAssetLineItem);
			case TemplateTagTypes.CompositeProductCodeNameDescriptionCapacity:
				// Falls back to "Name Description" when composite codes are not configured or give
				// an empty value.
				return GetCompositeProductCodeValueFor(productCode, getValue: cpc => cpc.NameDescriptionCapacityFormatted, fallback: $"{productCode.Name} {productCode.Description}");

			default:
				return GetTagValue(templateTag, action);
		}
	}

	/// <summary>
	/// The width is measured over all of the action's assets rather than just this group, so every
	/// group is formatted to the same length.
	/// </summary>
	private string FormatBarcodes(ITemplateTag tag, BaseDeliveryAction action, AssetEntryBase[] assets)
	{
		var maximumBarcodeLength = action.Assets.LengthOfLongestBarcode();
		return AssetFormatter.FormatIdentifiers(assets, maximumBarcodeLength, tag, AssetIdentifierType.Barcode);
	}

	private string FormatSerialNumbers(ITemplateTag tag, BaseDeliveryAction action, AssetEntryBase[] assets)
	{
		var maximumBarcodeLength = action.Assets.LengthOfLongestSerialNumberFallBackToBarcode();
		return AssetFormatter.FormatIdentifiers(assets, maximumBarcodeLength, tag, AssetIdentifierType.SerialNumberFallbackToBarcode);
	}

	private string FormatFullIdentifiers(ITemplateTag tag, BaseDeliveryAction action, AssetEntryBase[] assets)
	{
		var maximumFullSerialNumberLength = action.Assets.LengthOfLongestFullIdentifier();
		return AssetFormatter.FormatIdentifiers(assets, maximumFullSerialNumberLength, tag, AssetIdentifierType.BarcodeAndSerialNumber);
	}

	/// <summary>
	/// An invalid configuration returns the fallback without touching the cache. Otherwise the
	/// composite code is built once per product code id, and an empty extracted value also falls
	/// back.
	/// </summary>
	private string GetCompositeProductCodeValueFor(ProductCode productCode, Func<CompositeProductCode, string> getValue, string fallback)
	{
		if (compositeProductCodeConfiguration.IsNotValid)
			return fallback;

		if (compositeProductCodeMap.DoesNotContainKey(productCode.Id))
		{
			var compositeProductCode = compositeProductCodeConfiguration.CreateCompositeProductCode(productCode);
			compositeProductCodeMap.Add(productCode.Id, compositeProductCode);
		}

		var cpc = compositeProductCodeMap[productCode.Id];
		var val = getValue(cpc);
		return val.HasValue() ? val : fallback;
	}

	private string GetHardGoodsByProductCodeTagValue(ITemplateTag templateTag, BaseDeliveryAction action, HardGoodEntry hardGood)
	{
		return templateTag.TagType switch
		{
			TemplateTagTypes.PCode => hardGood.HardGoodProductCode.Name,
			TemplateTagTypes.PDesc => hardGood.HardGoodProductCode.Description,
			TemplateTagTypes.ItemQuantity => hardGood.Quantity.Normalize(),
			_ => GetTagValue(templateTag, action)
		};
	}

	private string GetServiceItemsByProductCodeTagValue(ITemplateTag templateTag, BaseDeliveryAction action, ServiceItemEntry serviceItem)
	{
		// A service item always counts as a quantity of 1.
		return templateTag.TagType switch
		{
			TemplateTagTypes.PCode => serviceItem.ServiceProductCode.Name,
			TemplateTagTypes.PDesc => serviceItem.ServiceProductCode.Description,
			TemplateTagTypes.ItemQuantity => 1.ToInvariantString(),
			_ => GetTagValue(templateTag, action)
		};
	}

	/// <summary>
	/// Order charge rows print the charge's display name and description; other tags use the
	/// action-level lookup.
	/// </summary>
	public string GetOrderChargesTagValue(ITemplateTag templateTag, BaseDeliveryAction action, OrderLineItem orderCharge)
	{
		return templateTag.TagType switch
		{
			TemplateTagTypes.PCode => orderCharge.DisplayName,
			TemplateTagTypes.PDesc => orderCharge.Description,
			_ => GetTagValue(templateTag, action)
		};
	}

	private string GetPaymentTagValue(ITemplateTag templateTag, BaseDeliveryAction action, Payment payment)
	{
		return templateTag.TagType switch
		{
			TemplateTagTypes.PaymentMethod => payment.PaymentMethodAsString,
			TemplateTagTypes.PaymentMethodDetailed => payment.PaymentMethodFormatted,
			TemplateTagTypes.PaymentCheckNumber => payment.CheckNumber,
			TemplateTagTypes.PaymentAmount => payment.DisplayValueWithCurrency,
			TemplateTagTypes.PaymentNotes => payment.Notes,
			_ => GetTagValue(templateTag, action)
		};
	}

	/// <summary>
	/// The format string carries "$type" and "$value" placeholders. For example, "$type: $value"
	/// with type name "A" and values "123" prints "A: 123". A missing format string is tracked as
	/// an event, and the receipt prints a localised message that names the tag.
	/// </summary>
	private string GetDeliveryGuideNumberTagValue(ITemplateTag templateTag, BaseDeliveryAction action, DeliveryGuideNumber guideNumber)
	{
		if (templateTag.TagType == TemplateTagTypes.ElectronicGuideNumberTypeAndValue)
		{
			const string type = "type";
			const string value = "value";

			var formatString = templateTag.FormatString;
			if (string.IsNullOrEmpty(formatString))
			{
				eventTracker.TrackEvent("Required format string missing for delivery receipt template tag 'ElectronicGuideNumberTypeAndValue'");
				return LocalizableStrings.TemplateTagMissingRequiredFormatStringX0.FormatUsing(nameof(TemplateTagTypes.ElectronicGuideNumberTypeAndValue));
			}

			return formatString.Replace($"${type}", guideNumber.Type.ClientGivenName).Replace($"${value}", guideNumber.Values);
		}

		return GetTagValue(templateTag, action);
	}

	/// <summary>
	/// Non-delivery actions and deliveries without payments print zero in the default payment
	/// currency. If payments use more than one currency the total is left blank, since no single
	/// currency can be shown. Otherwise, for example, payments of 10 and 5.50 in one currency print
	/// 15.50 in the first payment's currency.
	/// </summary>
	private string GetTotalPaymentAmount(BaseDeliveryAction action)
	{
		if (action is not DeliveryAction deliveryAction)
			return GetZeroPaymentAmount();

		if (deliveryAction.Payments.None())
			return GetZeroPaymentAmount();

		if (deliveryAction.Payments.Select(p => p.CurrencyIsoSymbol).Distinct().Count() > 1)
			return string.Empty;

		var totalValue = deliveryAction.Payments.Sum(p => p.Amount);
		var totalCurrency = deliveryAction.Payments.First().MonetaryAmount.Currency;

		return new MonetaryAmount
		{
			Currency = totalCurrency,
			Value = totalValue,
		}.DisplayValueWithCurrency;
	}

	private string GetZeroPaymentAmount()
	{
		return new MonetaryAmount
		{
			Value = 0,
			Currency = paymentCurrencies.DefaultCurrency
		}.DisplayValueWithCurrency;
	}

	private static DpyResponse GetDpyResponse(BaseDeliveryAction action)
	{
		// Dpy data is stored in the action data under the fixed key "DpyResponse".
		return action.GetActionData<DpyResponse>("DpyResponse");
	}

	/// <summary>
	/// Uses runtime reflection, so properties declared on derived action types are found too.
	/// </summary>
	private static string GetRecordProperty(BaseDeliveryAction action, string propertyName)
	{
		var property = action.GetType().GetRuntimeProperty(propertyName);
		return property == null ? string.Empty : property.GetValue(action)?.ToString() ?? string.Empty;
	}

	/// <summary>
	/// The printed date is preferred, then the finished date, then the current time; MinValue
	/// counts as unset. UTC values are shown in local time, and an empty format string defaults to
	/// the general pattern "g".
	/// </summary>
	private static string GetDeliveredDate(DateTime? actionPrintedDate, DateTime actionFinishedDate, string formatString)
	{
		var formString = string.IsNullOrEmpty(formatString) ? "g" : formatString;

		if (actionPrintedDate.HasValue && actionPrintedDate.Value > DateTime.MinValue)
		{
			if (actionPrintedDate.Value.Kind == DateTimeKind.Utc)
				actionPrintedDate = actionPrintedDate.Value.ToLocalTime();

			return actionPrintedDate.Value.ToString(formString);
		}

		if (actionFinishedDate > DateTime.MinValue)
		{
			if (actionFinishedDate.Kind == DateTimeKind.Utc)
				actionFinishedDate = actionFinishedDate.ToLocalTime();

			return actionFinishedDate.ToString(formString);
		}

		var currentDateTime = DateTime.Now;
		if (currentDateTime.Kind == DateTimeKind.Utc)
			currentDateTime = currentDateTime.ToLocalTime();

		return currentDateTime.ToString(formString);
	}

	/// <summary>
	/// When no owner flag id is given, each filter compares a value with itself and matches every
	/// entry. The total is scanned ships plus not-scanned ship quantities plus all hard good
	/// quantities plus the number of service items. For example, 2 + 3 + 1.5 + 1 gives 7.5; with
	/// the bulk section on and one bulk entry it becomes 6.5, before previously delivered
	/// quantities are added.
	/// </summary>
	private string GetDeliveredItemsCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = null)
	{
		var deliveredCount = (decimal)action.Assets.Count(a => a.IsShip && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId))
							  + action.NotScannedAssets.Where(a => a.IsShip && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity)
							  + action.HardGoods.Where(hg => hg.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? hg.OrderItemOwnerFlagId)).Sum(hg => hg.Quantity)
							  + action.ServiceItems.Count();
		if (HasBulkDeliveriesSection)
		{
			deliveredCount -= action.BulkDeliveryEntries.Count(bd => bd.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? bd.OrderItemOwnerFlagId));
		}

		deliveredCount += GetPreviouslyDeliveredShipCount(action, orderItemOwnerFlagId);
		return deliveredCount.Normalize();
	}

	/// <summary>
	/// The returned count is scanned returns plus not-scanned return quantities plus previously
	/// delivered returns; hard goods and service items are not part of it.
	/// </summary>
	private string GetReturnedAssetsCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = null)
	{
		int returnCount = action.Assets.Count(a => a.IsReturn && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId))
						  + action.NotScannedAssets.Where(a => a.IsReturn && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity);
		returnCount += GetPreviouslyDeliveredReturnCount(action, orderItemOwnerFlagId);
		return returnCount.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// This counts only not-scanned ship quantities and hard good quantities, and adds no
	/// previously delivered quantities.
	/// </summary>
	private static string GetDnsItemCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = null)
	{
		return (action.NotScannedAssets.Where(a => a.IsShip && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity) + action.HardGoods
			.Where(hg => hg.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? hg.OrderItemOwnerFlagId)).Sum(hg => hg.Quantity)).Normalize();
	}

	/// <summary>
	/// Only scanned ships count here, with bulk delivery entries excluded when the bulk section is
	/// shown.
	/// </summary>
	private string GetTotalDeliveredUniqueAssetsCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = null)
	{
		var deliveredAssets = action.Assets.Where(a => a.IsShip && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId));
		var deliveredAssetCount = HasBulkDeliveriesSection
			? deliveredAssets.Count(ae => !ae.IsBulkDelivery)
			: deliveredAssets.Count();

		deliveredAssetCount += GetPreviouslyDeliveredAssetShipCount(action, orderItemOwnerFlagId);
		return deliveredAssetCount.ToString(CultureInfo.InvariantCulture);
	}

	private string GetTotalReturnedUniqueAssetsCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = null)
	{
		// A null owner flag id counts every returned scanned asset, the same result the "??"
		// pattern gives elsewhere.
		int returnedAssetCount = action.Assets
			.Count(a => a.IsReturn && (!orderItemOwnerFlagId.HasValue || a.OrderItemOwnerFlagId == orderItemOwnerFlagId));

		returnedAssetCount += GetPreviouslyDeliveredAssetReturnCount(action, orderItemOwnerFlagId);
		return returnedAssetCount.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// These previously-delivered helpers add quantities from earlier visits only when paused
	/// deliveries are allowed and the action is a DeliveryAction; otherwise they add 0. A null
	/// owner flag id includes every selected line item.
	/// </summary>
	private decimal GetPreviouslyDeliveredShipCount(BaseDeliveryAction action, int? orderItemOwnerFlagId)
	{
		if (!deviceConfig.IsPausingDeliveriesAllowed)
			return 0;

		if (action is not DeliveryAction deliveryAction)
			return 0;

		return deliveryAction.GetSelectedOrderLineItems()
			.Where(li => orderItemOwnerFlagId.HasValue ? li.OrderItemOwnerFlag?.Id == orderItemOwnerFlagId : true)
			.Sum(li => li.PreviouslyDeliveredShipTotal);
	}

	/// <summary>
	/// This sums the asset return quantity over every selected line item, while the asset-only
	/// variant below limits the same field to asset line items.
	/// </summary>
	private int GetPreviouslyDeliveredReturnCount(BaseDeliveryAction action, int? orderItemOwnerFlagId)
	{
		if (!deviceConfig.IsPausingDeliveriesAllowed)
			return 0;

		if (action is not DeliveryAction deliveryAction)
			return 0;

		return deliveryAction.GetSelectedOrderLineItems()
			.Where(li => orderItemOwnerFlagId.HasValue ? li.OrderItemOwnerFlag?.Id == orderItemOwnerFlagId : true)
			.Sum(li => li.PreviouslyDeliveredAssetReturnQuantity);
	}

	/// <summary>
	/// Restricted to asset line items, so hard goods and other lines never add to the unique-asset
	/// totals.
	/// </summary>
	private int GetPreviouslyDeliveredAssetShipCount(BaseDeliveryAction action, int? orderItemOwnerFlagId)
	{
		if (!deviceConfig.IsPausingDeliveriesAllowed)
			return 0;

		if (action is not DeliveryAction deliveryAction)
			return 0;

		return deliveryAction.GetSelectedOrderLineItems()
			.Where(li => li.IsAssetLineItem && (orderItemOwnerFlagId.HasValue
				? li.OrderItemOwnerFlag?.Id == orderItemOwnerFlagId : true))
			.Sum(li => li.PreviouslyDeliveredAssetShipQuantity);
	}

	private int GetPreviouslyDeliveredAssetReturnCount(BaseDeliveryAction action, int? orderItemOwnerFlagId)
	{
		if (!deviceConfig.IsPausingDeliveriesAllowed)
			return 0;

		if (action is not DeliveryAction deliveryAction)
			return 0;

		return deliveryAction.GetSelectedOrderLineItems()
			.Where(li => li.IsAssetLineItem && (orderItemOwnerFlagId.HasValue
				? li.OrderItemOwnerFlag?.Id == orderItemOwnerFlagId : true))
			.Sum(li => li.PreviouslyDeliveredAssetReturnQuantity);
	}

	/// <summary>
	/// Lists scanned assets in one direction (ships when isShip is true, returns otherwise), drops
	/// bulk deliveries when that section is shown, and joins each asset's identifier text with ",
	/// ".
	/// </summary>
	private string GetAllUniqueAssets(BaseDeliveryAction action, bool isShip)
	{
		var alreadyScannedString = action
			.Assets.Where(ast => ast.IsShip == isShip)
			.ToList();

		if (HasBulkDeliveriesSection)
			alreadyScannedString.RemoveAll(ae => ae.IsBulkDelivery);

		var assetInfo = alreadyScannedString.Select(GetAssetInfoString);
		return string.Join(", ", assetInfo.ToArray());
	}

	private string GetAssetInfoString(AssetEntry assetEntry)
	{
		var returnString = string.Empty;

		// If the printing option is not one of the three handled here, each asset produces an
		// empty string.
		switch (deviceConfig.ReceiptBarcodeSerialNumberPrintingOption)
		{
			case ReceiptBarcodeSerialNumberPrintingOptions.BarcodeAndSerialNumber:
				// Barcode "A1" and serial "S9" give "A1/S9"; the slash appears only when both are
				// present.
				returnString = "{0}{2}{1}".FormatUsing(assetEntry.TagForDisplay, assetEntry.SerialNumber, assetEntry.TagForDisplay.HasValue() && assetEntry.SerialNumber.HasValue() ? "/" : "");
				break;
			case ReceiptBarcodeSerialNumberPrintingOptions.BarcodeFallbackToSerialNumber:
				// The prefixes tell the reader which identifier was printed, for example "SN:S9"
				// when the barcode is empty.
				returnString = assetEntry.TagForDisplay.DoesNotHaveValue() ? $"SN:{assetEntry.SerialNumber}" : $"BC:{assetEntry.TagForDisplay}";
				break;
			case ReceiptBarcodeSerialNumberPrintingOptions.SerialNumberFallbackToBarcode:
				returnString = assetEntry.SerialNumber.DoesNotHaveValue() ? $"BC:{assetEntry.TagForDisplay}" : $"SN:{assetEntry.SerialNumber}";
				break;
		}

		return returnString;
	}

	/// <summary>
	/// Scanned ship lots count 1 per asset; not-scanned and hard good lot quantities come from the
	/// action data. Entries are grouped by lot number and summed, in order of first appearance. For
	/// example, two scanned assets in lot L1 plus a not-scanned L1 quantity of 3 print "L1(5)".
	/// </summary>
	private string GetRecordLots(BaseDeliveryAction action, bool includeAssetLots, bool includeHardGoodLots)
	{
		var lotNumbersList = new List<LotNumberWithDecimalQuantity>();

		if (includeAssetLots)
		{
			var assetLots = action.Assets.Where(ast => ast.IsShip && ast.LotNumber.HasValue()).Select(ast => ast.LotNumber);
			lotNumbersList.AddRange(assetLots.Select(lot => new LotNumberWithDecimalQuantity { LotNumber = lot, Quantity = 1 }));

			lotNumbersList.AddRange(GetNsOrHardGoodLotQuantities(action, ActionDataType.DeliveryNsLotNumbersWithQuantity));
		}

		if (includeHardGoodLots)
			lotNumbersList.AddRange(GetNsOrHardGoodLotQuantities(action, ActionDataType.DeliveryHardGoodLotNumbersWithQuantity));

		var lotNumbers = lotNumbersList.GroupBy(lq => lq.LotNumber)
			.Select(grp => new LotNumberWithDecimalQuantity { LotNumber = grp.Key, Quantity = grp.Sum(q => q.Quantity) })
			.Select(ns => "{0}({1})".FormatUsing(ns.LotNumber, ns.Quantity.Normalize()));

		return string.Join(", ", lotNumbers);
	}

	/// <summary>
	/// Flattens the lot numbers of the stored line items, keeping only positive quantities. No
	/// stored list gives an empty sequence rather than null.
	/// </summary>
	private static IEnumerable<LotNumberWithDecimalQuantity> GetNsOrHardGoodLotQuantities(BaseDeliveryAction action,
		ActionDataType.ActionDataIndex<List<OrderLineItem>> nsOrHardGood)
	{
		var notScannedWithQuantity = action.GetActionData<List<OrderLineItem>>(nsOrHardGood);
		if (notScannedWithQuantity.HasItems())
		{
			return notScannedWithQuantity.SelectMany(li => li.LotNumbers).Where(liq => liq.Quantity > Decimal.Zero);
		}

		return Array.Empty<LotNumberWithDecimalQuantity>();
	}

	private Location GetOriginLocation(BaseDeliveryAction action)
	{
		// The origin location id comes from the deliveries service and is resolved through the
		// repository on every call; the result is not cached.
		var locationId = deliveriesService.GetOriginLocationId(action);
		return locationRepository.GetLocation(locationId);
	}

	private static string GetTripNumber(BaseDeliveryAction action)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		if (!string.IsNullOrEmpty(deliveryAction.Order?.TripNumber))
			return deliveryAction.Order.TripNumber;

		return string.Empty;
	}

	/// <summary>
	/// Besides building the values, this writes onto the order. A missing sales point identifier is
	/// filled from the location's custom info. The delivery counter is filled only if it is still
	/// null: from the stored truck counters when they hold the location, otherwise from the
	/// location's custom info. The location is the session's inventory location, or its truck when
	/// there is none.
	/// </summary>
	private Dictionary<TemplateTagTypes, string> GetOrderValues(string formatString, BaseDeliveryAction action)
	{
		if (action is DeliveryAction deliveryAction)
		{
			var order = deliveryAction.Order;
			if (order == null)
				return new Dictionary<TemplateTagTypes, string>();

			var locationInfo = preferencesManager.AuthenticationSession.InventoryLocation ?? preferencesManager.AuthenticationSession.Truck;
			if (locationInfo != null)
			{
				if (!order.SalesPointIdentifier.HasValue())
					order.SalesPointIdentifier = GetSalesPointIdentifier(locationInfo.TId);

				if (preferencesManager.TruckDeliveryCounters.ContainsKey(locationInfo.TId))
				{
					order.DeliveryCounter ??= preferencesManager.TruckDeliveryCounters[locationInfo.TId];
				}
				else
				{
					if (!order.DeliveryCounter.HasValue)
						order.DeliveryCounter = GetDeliveryCounter(locationInfo.TId);
				}
			}

			// Each address display list must have at least five entries, because the dictionary
			// below reads indices 0 to 4; missing addresses use the shared empty display address.
			var billFromAddress = order.BillFromAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
			var billToAddress = order.BillToAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
			var shipToAddress = order.ShipToAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
			var shipFromAddress = order.ShipFromAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;

			// Returns a new dictionary on every call, so values always reflect the order's current
			// state, including the fields just written above.
			return new Dictionary<TemplateTagTypes, string>
			{
				{ TemplateTagTypes.SalesInvoiceNumber, order.SalesInvoiceNumber ?? string.Empty },

				{ TemplateTagTypes.BillFromAddress1, billFromAddress[0] },
				{ TemplateTagTypes.BillFromAddress2, billFromAddress[1] },
				{ TemplateTagTypes.BillFromAddress3, billFromAddress[2] },
				{ TemplateTagTypes.BillFromAddress4, billFromAddress[3] },
				{ TemplateTagTypes.BillFromAddress5, billFromAddress[4] },
				{ TemplateTagTypes.BillFromPostalCode, order.BillFromAddress?.Zip ?? string.Empty },
				{ TemplateTagTypes.BillFromPhone, order.BillFromPhone },
				{ TemplateTagTypes.BillFromFax, order.BillFromFax },

				{ TemplateTagTypes.BillToAddress1, billToAddress[0] },
				{ TemplateTagTypes.BillToAddress2, billToAddress[1] },
				{ TemplateTagTypes.BillToAddress3, billToAddress[2] },
				{ TemplateTagTypes.BillToAddress4, billToAddress[3] },
				{ TemplateTagTypes.BillToAddress5, billToAddress[4] },
				{ TemplateTagTypes.BillToPostalCode, order.BillToAddress?.Zip ?? string.Empty },
				{ TemplateTagTypes.BillToPhone, order.BillToPhone },

				{ TemplateTagTypes.ShipToAddress1, shipToAddress[0] },
				{ TemplateTagTypes.ShipToAddress2, shipToAddress[1] },
				{ TemplateTagTypes.ShipToAddress3, shipToAddress[2] },
				{ TemplateTagTypes.ShipToAddress4, shipToAddress[3] },
				{ TemplateTagTypes.ShipToAddress5, shipToAddress[4] },
				{ TemplateTagTypes.ShipToPostalCode, order.ShipToAddress?.Zip ?? string.Empty },
				{ TemplateTagTypes.ShipToPhone, order.ShipToPhone },

				{ TemplateTagTypes.ShipFromAddress1, shipFromAddress[0] },
				{ TemplateTagTypes.ShipFromAddress2, shipFromAddress[1] },
				{ TemplateTagTypes.ShipFromAddress3, shipFromAddress[2] },
				{ TemplateTagTypes.ShipFromAddress4, shipFromAddress[3] },
				{ TemplateTagTypes.ShipFromAddress5, shipFromAddress[4] },
				{ TemplateTagTypes.ShipFromPostalCode, order.ShipFromAddress?.Zip ?? string.Empty },

				{ TemplateTagTypes.ReleaseNumber, order.ReleaseNumber },

				{ TemplateTagTypes.HolderName, GetHolderName(order, deliveryAction) },

				{ TemplateTagTypes.OrderedBy, order.OrderedBy },
				{ TemplateTagTypes.OrderedDate, order.OrderedDate?.ToString(string.IsNullOrEmpty(formatString) ? "d" : formatString) ?? string.Empty },
				{ TemplateTagTypes.EnteredBy, order.EnteredBy },

				{ TemplateTagTypes.PaymentTerms, order.PaymentTerms },

				{ TemplateTagTypes.SalesOrderNumber, order.SalesOrderNumber },

				{ TemplateTagTypes.PlannedDeliveryDate, GetPlannedDeliveryDate(order, formatString) },
				{ TemplateTagTypes.DeliveryTimeWindow, order.DeliveryTimeWindow },
				{ TemplateTagTypes.DeliveryMethod, order.DeliveryMethod },

				{ TemplateTagTypes.OrderComments, order.InvoiceNotes },
				{ TemplateTagTypes.CustomerComments, order.CustomerComments },
				{ TemplateTagTypes.SalesLocationComments, order.LocationComments },

				{ TemplateTagTypes.OrderTypeDesc, order.DocumentTypeDescription },

				{ TemplateTagTypes.PurchaseOrder, string.IsNullOrEmpty(deliveryAction.PurchaseOrder) ? order.PurchaseOrderNumber : deliveryAction.PurchaseOrder },

				{ TemplateTagTypes.SalesPointIdentifier, order.SalesPointIdentifier },
				{ TemplateTagTypes.DeviceIdentifier, order.SalesPointIdentifier },
				{ TemplateTagTypes.DeliveryCounter, order.DeliveryCounterFormatted }
			};
		}

		return new Dictionary<TemplateTagTypes, string>();
	}

	/// <summary>
	/// Queries custom info once per location id and caches the result, null included.
	/// </summary>
	private string GetSalesPointIdentifier(int locationId)
	{
		if (salesPointIdentifierMap.ContainsKey(locationId).IsFalse())
		{
			var salesPoint = GetFirstCustomInfoStringValueFor(locationId, CustomInfo.KnownTypes.SalesPointIdentifier);
			salesPointIdentifierMap.Add(locationId, salesPoint);
		}

		return salesPointIdentifierMap[locationId];
	}

	/// <summary>
	/// Reads the counter as an integer custom info value, cached per location id.
	/// </summary>
	private int? GetDeliveryCounter(int locationId)
	{
		if (deliveryCounterMap.ContainsKey(locationId).IsFalse())
		{
			var counter = GetFirstCustomInfoIntegerValueFor(locationId, CustomInfo.KnownTypes.DeliveryCounter);
			deliveryCounterMap.Add(locationId, counter);
		}

		return deliveryCounterMap[locationId];
	}

	/// <summary>
	/// The order's holder name wins; after that comes the action holder's name, then its MId.
	/// </summary>
	private string GetHolderName(Order order, BaseDeliveryAction action)
	{
		return order.HolderName.HasValue()
			? order.HolderName
			: GetHolderNameFromAction(action);
	}

	private static string GetHolderNameFromAction(BaseDeliveryAction action)
	{
		if (action.Holder == null)
			return string.Empty;

		return action.Holder.Name.HasValue()
			? action.Holder.Name
			: action.Holder.MId;
	}

	private string GetPlannedDeliveryDate(Order order, string formatString)
	{
		// An unset planned date (MinValue) prints nothing; an empty format string defaults to "d".
		if (order.PlannedDeliveryDate == DateTime.MinValue)
			return string.Empty;

		return order.PlannedDeliveryDate.ToString(string.IsNullOrEmpty(formatString) ? "d" : formatString);
	}

	/// <summary>
	/// Only a DeliveryAction has totals; other actions return false with empty strings. The
	/// currency is the first non-empty line currency. Lines without a subtotal are skipped, while
	/// tax is summed over all lines. With pausing allowed, quantities from earlier visits are
	/// included. For example, a subtotal of 100 and tax of 8 give a grand total of 108.
	/// </summary>
	private bool TryGetTotals(BaseDeliveryAction action, out (string subTotal, string taxTotal, string grandTotal) totals)
	{
		if (action is DeliveryAction deliveryAction)
		{
			var lineItems = deliveryAction.GetSelectedOrderLineItems().ToList();
			var currencyId = lineItems.Where(l => l.Currency.HasValue()).Select(l => l.Currency).FirstOrDefault();
			decimal subTotalTotal, taxTotalTotal;

			if (deviceConfig.IsPausingDeliveriesAllowed)
			{
				subTotalTotal = lineItems.Where(l => l.LineItemSubTotalWithPreviousQuantities.HasValue).Sum(l => l.LineItemSubTotalWithPreviousQuantities.Value);
				taxTotalTotal = lineItems.Sum(l => l.TaxTotalWithPreviousQuantities);
			}
			else
			{
				subTotalTotal = lineItems.Where(l => l.LineItemSubTotal.HasValue).Sum(l => l.LineItemSubTotal.Value);
				taxTotalTotal = lineItems.Sum(l => l.TaxTotal);
			}

			var grandTotalString = CurrencyTools.FormatPriceWithCurrency(subTotalTotal + taxTotalTotal, currencyId);
			var taxTotalString = CurrencyTools.FormatPriceWithCurrency(taxTotalTotal, currencyId);
			var subTotalString = CurrencyTools.FormatPriceWithCurrency(subTotalTotal, currencyId);
			totals = (subTotalString, taxTotalString, grandTotalString);
			return true;
		}

		totals = (string.Empty, string.Empty, string.Empty);
		return false;
	}

	/// <summary>
	/// Returns the highest rate among the selected line items; null rates are ignored. If no line
	/// has a rate, it returns false.
	/// </summary>
	private bool GetTaxRate(BaseDeliveryAction action, out decimal? taxRate)
	{
		if (action is DeliveryAction deliveryAction)
		{
			var lineItems = deliveryAction.GetSelectedOrderLineItems().ToList();

			if (lineItems.All(li => li.TaxRate.DoesNotHaveValue()))
			{
				taxRate = null;
				return false;
			}

			taxRate = lineItems.Max(li => li.TaxRate);
			return true;
		}

		taxRate = null;
		return false;
	}

	/// <summary>
	/// Combines not-scanned or hard good lots, when the line has ships, with counted lots of
	/// scanned assets, and sorts them as text. For example, a not-scanned "L2(3)" and two assets in
	/// lot L1 give the lot label followed by "L1(2), L2(3)".
	/// </summary>
	private string GetLineItemLots(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		var lotNumbers = new List<string>();
		if (lineItem.HasShips)
		{
			// Hard goods lines look their lots up by the hard good product code; other lines use
			// the regular product code, and without one they get no not-scanned lots.
			var productCodeId = lineItem.IsHardGoodsLineItem ? lineItem.HardGoodProductCode.Id : lineItem.ProductCode?.Id;
			lotNumbers = productCodeId == null
				? new List<string>()
				: GetNsOrHardGoodLots(action, productCodeId.Value, lineItem.OrderItemOwnerFlag?.Id, lineItem.LineNumber, lineItem.IsHardGoodsLineItem) ?? new List<string>();
		}

		var assetsForLineItem = GetAssetsForLineItem(deliveryAction, lineItem).Where(ast => ast.IsShip && ast.HasLotNumber).ToList();
		if (assetsForLineItem.Any())
		{
			var lotNumberedAssets = new List<LotNumberedAsset>();
			assetsForLineItem.Each(a => lotNumberedAssets.Add(new LotNumberedAsset(a.AssetId, a.LotNumber)));
			var productAssetLots = lotNumberedAssets.GroupBy(ast => ast.LotNumber)
				.Select(grp => "{0}({1})".FormatUsing(grp.Key, grp.Count())).ToList();
			if (productAssetLots.Any())
			{
				lotNumbers = lotNumbers.Concat(productAssetLots).ToList();
			}
		}

		if (lotNumbers.None())
			return string.Empty;

		var lotNumbersString = string.Join(", ", lotNumbers.OrderBy(l => l).ToArray());
		return "{0}: {1}".FormatUsing(LocalizableStrings.LotQuantityPrint, lotNumbersString);
	}

	/// <summary>
	/// Pairs an asset id with its lot number; only the lot number is used for grouping.
	/// </summary>
	private sealed class LotNumberedAsset(int? assetId, string lotNumber)
	{
		public int? AssetId { get; } = assetId;
		public string LotNumber { get; } = lotNumber;
	}

	private string GetLineItemExpirationDates(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		// Only asset line items on a DeliveryAction have expiration dates. Dates come from assets
		// with the same product code and line number, and are de-duplicated after formatting with
		// the configured format or "d".
		if (action is not DeliveryAction deliveryAction || !lineItem.IsAssetLineItem)
			return string.Empty;

		var dateFormat = deviceConfig.DeliveryReceiptExpirationDateFormat.ValueOr("d");
		var assetExpirations = deliveryAction.Assets.Where(a => a.ExpDate.HasValue
																&& a.ProductCode?.Id == lineItem.ProductCode.Id
																&& a.LineNumber == lineItem.LineNumber)
			.Select(a => a.ExpDate.Value.ToString(dateFormat))
			.Distinct();

		if (assetExpirations.None())
			return string.Empty;

		var expirationsString = string.Join(", ", assetExpirations.OrderBy(l => l).ToArray());
		return "{0}: {1}".FormatUsing(LocalizableStrings.ExpirationAbbreviation, expirationsString);
	}

	private string GetLineItemSubTotal(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		// Prices are printed only when the order requires pricing; a missing order counts as not
		// required.
		if (!(deliveryAction.Order?.IsPricingRequired ?? false))
			return string.Empty;

		return deviceConfig.IsPausingDeliveriesAllowed
			? lineItem.LineItemSubTotalWithPreviousQuantitiesDisplay
			: lineItem.LineItemSubTotalDisplay;
	}

	private static string GetLineItemUnitPrice(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		if (!(deliveryAction.Order?.IsPricingRequired ?? false))
			return string.Empty;

		return lineItem.EffectiveUnitPriceDisplay;
	}

	/// <summary>
	/// Collects volumes from three sources: not-scanned entries, assets on this product code and
	/// line number, and an earlier paused delivery. It converts them to the unit of the first
	/// measurement, sums them, and appends that unit's code; for example, 10 L and 5 L print "15
	/// L".
	/// </summary>
	private string GetLineItemVolume(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		if (action is not DeliveryAction deliveryAction || !lineItem.IsAssetLineItem)
			return string.Empty;

		IEnumerable<Measurement> notScannedAssetsVolumes;

		// A missing product code makes the key id 0, and such keys are never looked up in the
		// stored volumes.
		var key = (lineItem.ProductCode?.Id ?? 0, lineItem.LineNumber);

		if (lineItem.ProductCode?.Id > 0 && deliveryAction.NotScannedVolumes.ContainsKey(key))
		{
			// Stored not-scanned volumes are used when present; only positive measurements count.
			notScannedAssetsVolumes = deliveryAction.NotScannedVolumes[key].Where(l => l.Measurement is { Value: > decimal.Zero })
				.Select(l => l.Measurement);
		}
		else
		{
			// Without stored volumes, not-scanned ships fall back to the product's fixed default
			// volume, and only if that default is positive.
			notScannedAssetsVolumes = lineItem.ProductCode?.FixedDefaultVolume > decimal.Zero && lineItem.Assets.Any(a => a is NotScannedAssetEntry
					&& a.ProductCode?.Id == lineItem.ProductCode.Id
					&& a.LineNumber == lineItem.LineNumber
					&& a.IsShip)
				? GetNsProductCodeMeasurement(lineItem)
				: [];
		}

		// Assets are matched only on product code and line number, not direction. An asset without
		// a positive volume of its own uses the product's default volume.
		var deliveredAssetsVolumes = deliveryAction.Assets.Where(a => a.ProductCode?.Id == lineItem.ProductCode?.Id
																	  && a.LineNumber == lineItem.LineNumber)
			.Select(a => a.Volume is { Value: > decimal.Zero }
					? a.Volume
					: GetProductCodeMeasurement(a.ProductCode));

		// Quantities delivered on an earlier, paused visit count as one measurement, but only when
		// both the volume and its unit are known.
		var previouslyDeliveredVolumes = lineItem.PreviouslyDeliveredVolume > decimal.Zero
										 && lineItem.PreviouslyDeliveredVolumeUnitOfMeasureId.HasValue
			? (new[]
			{
				new Measurement
				{
					Value = lineItem.PreviouslyDeliveredVolume,
					UnitOfMeasure = IoC.Resolve<UnitOfMeasureRepository>().Get(lineItem.PreviouslyDeliveredVolumeUnitOfMeasureId.Value)
				}
			}).AsEnumerable<Measurement>()
			: [];

		var assetMeasurements = notScannedAssetsVolumes.Concat(deliveredAssetsVolumes).Concat(previouslyDeliveredVolumes);
		if (assetMeasurements.None())
			return string.Empty;

		var uom = assetMeasurements.FirstOrDefault()?.UnitOfMeasure;

		// Null measurements add zero; measurements in another unit are converted by the converter
		// service into the first measurement's unit before summing.
		var sumOfVolumes = assetMeasurements.Sum(v => v == null
			? decimal.Zero
			: uom?.Id == v.UnitOfMeasure?.Id
				? v.Value
				: unitOfMeasureConverterService.ConvertMeasurementToDifferentUnitOfMeasure(v, uom)!.Value);

		return sumOfVolumes.Normalize() + " " + uom?.Code;
	}

	private IEnumerable<Measurement> GetNsProductCodeMeasurement(OrderLineItem lineItem)
	{
		// Produces one default measurement per unit of quantity; not-scanned ship entries with
		// display quantities 2 and 1 give three copies.
		return Enumerable.Repeat(GetProductCodeMeasurement(lineItem.ProductCode),
			lineItem.Assets.Where(a => a is NotScannedAssetEntry
									   && a.ProductCode?.Id == lineItem.ProductCode.Id
									   && a.LineNumber == lineItem.LineNumber
									   && a.IsShip).Sum(a => a.DisplayQuantity));
	}

	/// <summary>
	/// Uses the secondary unit of measure when the device supports it and the product has one set;
	/// otherwise it uses the primary unit.
	/// </summary>
	private Measurement GetProductCodeMeasurement(ProductCode productCode)
	{
		return new Measurement
		{
			Value = productCode.FixedDefaultVolume,
			UnitOfMeasure = IoC.Resolve<UnitOfMeasureRepository>().Get(deviceConfig.IsSecondaryUOMSupported && productCode.SecondaryUnitOfMeasureId > 0
				? productCode.SecondaryUnitOfMeasureId.GetValueOrDefault()
				: productCode.UnitOfMeasureId.GetValueOrDefault())
		};
	}

	private string GetHardGoodUnitOfMeasure(OrderLineItem lineItem)
	{
		if (lineItem!.IsHardGoodsLineItem)
			return lineItem.HardGoodUnitOfMeasure;

		return string.Empty;
	}

	private static string GetCoreCompositeProductCodeDescriptionFor(OrderLineItem lineItem)
	{
		// Falls back to the line's own description, or the no-description text, when there is no
		// composite core description.
		var fallbackDescription = lineItem.GetDescription().ValueOr(LocalizableStrings.NoDescriptionAvailable);
		return (lineItem?.CompositeProductCode?.CoreProductCodeDescription).ValueOr(fallbackDescription);
	}

	private static string GetCoreCompositeProductCodeNameFor(OrderLineItem lineItem)
	{
		var fallbackCode = lineItem.GetCode();
		return (lineItem?.CompositeProductCode?.CoreProductCodeName).ValueOr(fallbackCode);
	}

	private static string GetTotalVolumeDeliveredForCompositeProductCode(OrderLineItem lineItem)
	{
		if (lineItem.CompositeProductCode == null)
			return string.Empty;

		// Capacity times shipped quantity including earlier visits; capacity 0.5 and 4 shipped
		// print "2.000".
		var value = lineItem.CompositeProductCode.Capacity * lineItem.TotalShipQuantityWithPrevious;
		return $"{value:F3}";
	}

	/// <summary>
	/// A null product code gives null. Otherwise the name comes from custom info, falling back to
	/// the product's category/group/type name, and the result is cached per product code id either
	/// way.
	/// </summary>
	private string GetProperShippingName(ProductCode productCode)
	{
		if (productCode == null)
			return null;

		if (properShippingNameByProductCodeMap.TryGetValue(productCode.Id, out var properShippingName))
			return properShippingName;

		var customInfo = customInfoRepository.GetByItemIdAndTypeId(productCode.Id, CustomInfo.KnownTypes.ProperShippingName).FirstOrDefault();

		properShippingNameByProductCodeMap[productCode.Id] = customInfo?.Value ?? productCode.CatGrpTypeName;
		return properShippingNameByProductCodeMap[productCode.Id];
	}

	/// <summary>
	/// Chooses which stored list to search: not-scanned lot quantities for regular lines, hard good
	/// lot quantities for hard goods lines.
	/// </summary>
	private List<string> GetNsOrHardGoodLots(BaseDeliveryAction action, int productCodeId, int? ownershipFlagId, decimal lineNumber, bool isHardGoodsLineItem)
	{
		if (!isHardGoodsLineItem)
			return GetLotNumbersWithQuantity(productCodeId, ownershipFlagId, lineNumber, ActionDataType.DeliveryNsLotNumbersWithQuantity, action);

		return GetLotNumbersWithQuantity(productCodeId, ownershipFlagId, lineNumber, ActionDataType.DeliveryHardGoodLotNumbersWithQuantity, action, isHardGood: true);
	}

	/// <summary>
	/// Returns null when no list is stored or no line matches product code, owner flag and line
	/// number; callers treat null as no lots. Matching lots print as "lot(quantity)", positive
	/// quantities only.
	/// </summary>
	private List<string> GetLotNumbersWithQuantity(int productCodeId, int? ownershipFlagId, decimal lineNumber, ActionDataType.ActionDataIndex<List<OrderLineItem>> actionDataType, BaseDeliveryAction action, bool isHardGood = false)
	{
		var lineItems = action.GetActionData<List<OrderLineItem>>(actionDataType);
		if (lineItems.None())
			return null;

		// Hard goods lines carry their product code in HardGoodProductCode, so the match key
		// depends on the line kind.
		Func<OrderLineItem, bool> selector = isHardGood ? a => a.HardGoodProductCode.Id == productCodeId : a => a.ProductCode.Id == productCodeId;

		var lineItem = lineItems
			.Where(selector)
			.FirstOrDefault(p => p.OrderItemOwnerFlag?.Id == ownershipFlagId && p.LineNumber == lineNumber);

		if (lineItem == null) return null;

		return lineItem.LotNumbers.Where(ns => ns.Quantity > decimal.Zero)
			.Select(ns => "{0}({1})".FormatUsing(ns.LotNumber, ns.Quantity.Normalize())).ToList();
	}

	/// <summary>
	/// Non-asset lines have no scanned assets. The owner flag must match only when the device
	/// requires owner flags on line items.
	/// </summary>
	private IEnumerable<AssetEntry> GetAssetsForLineItem(BaseDeliveryAction action, OrderLineItem lineItem)
	{
		if (lineItem is not { IsAssetLineItem: true })
			return Array.Empty<AssetEntry>();

		return action.Assets.Where(a => a.ProductCode?.Id == lineItem.ProductCode?.Id
										&& (deviceConfig.IsOwnerFlagRequiredForLineItems is false ||
											a.OrderItemOwnerFlagId == lineItem.OrderItemOwnerFlag?.Id)
										&& a.LineNumber == lineItem.LineNumber);
	}

	/// <summary>
	/// Lists each lot with its scanned asset names and, for not-scanned quantities, a no-barcode
	/// entry. For example, assets A1 and A2 in lot L1 plus a not-scanned quantity of 3 give
	/// "L1(A1,A2, " followed by the no-barcode label with "(3))".
	/// </summary>
	private string GetRecordLotsAllWithAssets(BaseDeliveryAction action)
	{
		var assetLotWithIdentifiers = Enumerable.Empty<string>();
		var lotNumbersList = new List<LotNumberBarcode>();

		// assets with lot
		lotNumbersList.AddRange(
			action.Assets
				.Where(ast => ast.IsShip && ast.LotNumber.HasValue())
				.Select(ast => new LotNumberBarcode { LotNumber = ast.LotNumber, Barcode = ast.ItemDisplayName }));

		// not scanneds with lot
		lotNumbersList.AddRange(GetNsOrHardGoodLotQuantities(action, ActionDataType.DeliveryNsLotNumbersWithQuantity)
			.Select(ast => new LotNumberBarcode
			{
				LotNumber = ast.LotNumber,
				Quantity = ast.Quantity
			}));

		assetLotWithIdentifiers = lotNumbersList.GroupBy(lt => lt.LotNumber)
			.Select(gr => new
			{ LotNumber = gr.Key, Barcodes = gr.Select(a => a.Barcode), Quantity = gr.Sum(ns => ns.Quantity) })
			.Select(gr =>
			{
				var lotsList = new List<string>();
				// Not-scanned entries carry no barcode, so only non-null names are joined into the
				// asset list.
				if (gr.Barcodes.Any(b => b != null))
				{
					lotsList.Add(string.Join(",", gr.Barcodes.Where(b => b != null)));
				}

				// A no-barcode entry is added only when the lot's not-scanned quantity is
				// positive.
				if (gr.Quantity != null && gr.Quantity > decimal.Zero)
				{
					lotsList.Add("{0}({1})".FormatUsing(LocalizableStrings.NoBarcode, string.Join(",", new[] { gr.Quantity.Value.Normalize() })));
				}
				return "{0}({1})".FormatUsing(gr.LotNumber, string.Join(", ", lotsList));
			});

		return string.Join(", ", assetLotWithIdentifiers);
	}

	/// <summary>
	/// Returns the comments of the first selected line item that has the product id, non-empty
	/// comments and passes the predicate; non-delivery actions give empty.
	/// </summary>
	private static string GetFirstLineItemCommentsFor(int productId, BaseDeliveryAction action, Func<OrderLineItem, bool> predicate)
	{
		var warehouseTransferAction = action as DeliveryAction;
		if (warehouseTransferAction == null)
			return string.Empty;

		var withComments = warehouseTransferAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode)
			.FirstOrDefault(oi => oi.ProductCode != null && oi.ProductCode.Id == productId && oi.Comments.HasValue() && predicate(oi));

		if (withComments == null)
			return string.Empty;

		return withComments.Comments;
	}

	/// <summary>
	/// Carrier name, carrier tax id and company tax id are read from the order of a DeliveryAction;
	/// anything missing prints an empty string.
	/// </summary>
	private static string GetCarrierName(BaseDeliveryAction action)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		if (!string.IsNullOrEmpty(deliveryAction.Order?.CarrierName))
			return deliveryAction.Order.CarrierName;

		return string.Empty;
	}

	private static string GetCarrierTaxId(BaseDeliveryAction action)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		if (!string.IsNullOrEmpty(deliveryAction.Order?.CarrierTaxId))
			return deliveryAction.Order.CarrierTaxId;

		return string.Empty;
	}

	private static string GetCompanyTaxId(BaseDeliveryAction action)
	{
		if (action is not DeliveryAction deliveryAction)
			return string.Empty;

		if (!string.IsNullOrEmpty(deliveryAction.Order?.CompanyTaxId))
			return deliveryAction.Order.CompanyTaxId;

		return string.Empty;
	}

	/// <summary>
	/// Sums the quantities of scanned entries, including assets packed inside them, and not-scanned
	/// quantities in the chosen direction. Ships also add all hard good quantities and one per
	/// service item. For example, 4 packed plus 2 not-scanned plus 1.5 hard goods plus 1 service
	/// item gives 8.5.
	/// </summary>
	private static string GetTotalQuantityIncludingPackedAssets(BaseAction action, bool isShip)
	{
		var packedAssets = action.Assets.Where(ae => ae.IsShip == isShip);
		var packedAssetTotal = packedAssets.Sum(ae => ae.QuantityIncludingPackedAssets);

		packedAssetTotal += action.NotScannedAssets.Where(nsa => nsa.IsShip == isShip).Sum(nsa => nsa.Quantity);

		if (isShip)
		{
			packedAssetTotal += action.HardGoods.Sum(hg => hg.Quantity);
			packedAssetTotal += action.ServiceItems.Count();
		}

		return packedAssetTotal.Normalize();
	}
}
