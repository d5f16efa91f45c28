/*
 * Turns delivery receipt template tags into the text printed for a delivery or return action.
 * GetTagValue resolves action-level tags, first from a dictionary of order fields built by
 * GetOrderValues, then from a large switch, and otherwise falls back to the tag's own TextToPrint.
 * GetTagValue<T> picks a handler by the type of an item context, and each handler answers its item
 * tags and passes the rest back to GetTagValue. Some tags get data written into the tag object,
 * and GetOrderValues can fill missing order fields. Lookups are cached per instance, and session,
 * logo and composite-code settings are read once at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using TelviNix.Mobile.Constants;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    /// <summary>
    /// Holds per-instance caches for sales point identifiers, delivery counters and composite
    /// product codes, so values looked up once are reused for as long as the same instance keeps
    /// resolving tags. Session-derived values are captured in the constructor, so a later change to
    /// the session's user or default location does not reach an instance that already exists.
    /// </summary>
    public class DeliveryReceiptTagValueRetriever
    {
        /// <summary>
        /// Built once from the device config at construction; GetCompositeProductCodeValueFor
        /// returns its fallback text whenever this configuration reports IsNotValid.
        /// </summary>
        private readonly CompositeProductCodeConfiguration compositeProductCodeConfiguration;
        private readonly ICustomInfoRepository customInfoRepository;
        private readonly DeliveriesService deliveriesService;
        private readonly DeviceConfig deviceConfig;
        private readonly ILocationRepository locationRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly IUnitOfMeasureConverterService unitOfMeasureConverterService;
        private readonly IEventTracker eventTracker;
        /// <summary>
        /// Read from the authentication session in the constructor and returned for both the
        /// DeliveredBy and DriverName tags.
        /// </summary>
        private readonly string userDisplayName;
        /// <summary>
        /// Stays null when the location has no logo or when the repository call throws, and the
        /// Logo tag then returns null.
        /// </summary>
        private readonly string logoBase64;

        /// <summary>
        /// Keyed by product code id and filled lazily by GetCompositeProductCodeValueFor, so
        /// CreateCompositeProductCode runs at most once per product code for this instance.
        /// </summary>
        private readonly Dictionary<int, CompositeProductCode> compositeProductCodeMap = new Dictionary<int, CompositeProductCode>();

        /// <summary>
        /// Keyed by location TId. A null lookup result is stored too, because the check is
        /// ContainsKey, so a location without the custom info is not queried again.
        /// </summary>
        private readonly IDictionary<int, string> salesPointIdentifierMap = new Dictionary<int, string>();
        /// <summary>
        /// Same lazy per-location cache as the sales point map, filled by GetDeliveryCounter from
        /// the DeliveryCounter custom info, with null results kept as well.
        /// </summary>
        private readonly IDictionary<int, int?> deliveryCounterMap        = new Dictionary<int, int?>();

        public DeliveryReceiptTagValueRetriever(
            IPreferencesManager preferencesManager,
            IReceiptLogoRepository receiptLogoRepository,
            DeliveriesService deliveriesService,
            ILocationRepository locationRepository,
            IUnitOfMeasureConverterService unitOfMeasureConverterService,
            IEventTracker eventTracker,
            ICustomInfoRepository customInfoRepository,
            IDeviceConfigManager deviceConfigManager)
        {
            this.customInfoRepository = customInfoRepository;
            this.deliveriesService = deliveriesService;
            this.locationRepository = locationRepository;
            this.preferencesManager = preferencesManager;
            this.eventTracker = eventTracker;
            this.unitOfMeasureConverterService = unitOfMeasureConverterService;
            // The session must be non-null here; its user name and default location are copied out
            // now and not re-read later.
            var session = preferencesManager.AuthenticationSession;
            userDisplayName = session.UserDisplayName;
            // When the session has no default location, GetValueOrDefault gives 0, and 0 is what
            // the logo repository is asked for and what the exception report records.
            var locationTId = session.DefaultLocationTId.GetValueOrDefault();
            deviceConfig = deviceConfigManager.Current;
            compositeProductCodeConfiguration = CompositeProductCodeConfiguration.CreateFrom(deviceConfig);
            // A failure while loading the logo is reported to the event tracker with the location
            // id and swallowed, so the retriever is still built and receipts print without a logo.
            try
            {
                logoBase64 = receiptLogoRepository.GetForLocation(locationTId)?.ConvertedLogoBase64;
            }
            catch (Exception ex)
            {
                this.eventTracker.TrackException(
                    ex,
                    new Dictionary<string, string>
                    {
                        {"locationId", locationTId.ToString()}
                    });
            }
        }

        /// <summary>
        /// Resolves a tag that needs no item context. A null template, tag or action yields an
        /// empty string. Order fields take precedence. The switch then returns computed values,
        /// writes side data into some tag objects, or breaks so that the tag's literal TextToPrint
        /// is printed.
        /// </summary>
        public string GetTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action)
        {
            if (templateDetails == null || templateTag == null || action == null)
                return string.Empty;

            var tagType = templateTag.TagType;

            // The order dictionary is rebuilt on every call and only has entries for a
            // DeliveryAction with an Order. When it holds the tag type, that value wins, so for
            // such actions the switch cases for PurchaseOrder and ReleaseNumber are never reached.
            if (GetOrderValues(templateTag.FormatString, action).TryGetValue(tagType, out var value))
                return value;

            switch (tagType)
            {
                // Structural and section tags carry no data of their own; they break out of the
                // switch and the method returns the tag's TextToPrint.
                case TemplateTagTypes.Template:
                case TemplateTagTypes.Head:
                case TemplateTagTypes.Foot:
                case TemplateTagTypes.Body:
                case TemplateTagTypes.Linespacing:
                case TemplateTagTypes.Cr:
                case TemplateTagTypes.SectionHeaderCr:
                case TemplateTagTypes.ReverseLinefeed:
                case TemplateTagTypes.Font:
                case TemplateTagTypes.PrinterFont:
                case TemplateTagTypes.PrinterLineHeight:
                case TemplateTagTypes.CodePage:
                case TemplateTagTypes.Items:
                case TemplateTagTypes.DeliveredItems:
                case TemplateTagTypes.ReturnedItems:
                case TemplateTagTypes.AssetItems:
                case TemplateTagTypes.UniqueAssetItems:
                case TemplateTagTypes.NotScannedAssetItems:
                case TemplateTagTypes.HardGoodItems:
                case TemplateTagTypes.ServiceItems:
                case TemplateTagTypes.DeliveredAssets:
                case TemplateTagTypes.ReturnedAssets:
                case TemplateTagTypes.DeliveredBulkDeliveries:
                case TemplateTagTypes.ReturnedBulkDeliveries:
                case TemplateTagTypes.Package:
                case TemplateTagTypes.ReleaseNumber:
                    break;
                case TemplateTagTypes.Space:
                    // Only the receipt-engine TemplateTag carries a Size; a size of 3 gives three
                    // spaces, and zero, a negative size or another tag class gives an empty
                    // string.
                    if (templateTag is ReceiptPrinting.TemplateEngine.TemplateTag t)
                        return t.Size <= 0 ? string.Empty : new string(' ', t.Size);

                    return string.Empty;
                // The guarded cases must stay above the plain cases for the same tag types further
                // down. When matching not-scanned assets exist they break to TextToPrint;
                // otherwise control reaches the plain case and the tag prints nothing.
                case TemplateTagTypes.DeliveredNotScannedAssets when action.NotScannedAssets.Any(a => a.IsShip):
                case TemplateTagTypes.ReturnedNotScannedAssets when
                    action.NotScannedAssets.Any(a => a.IsReturn):
                    break;
                case TemplateTagTypes.TotalPaymentAmount:
                    return GetTotalPaymentAmount(action);
                case TemplateTagTypes.Logo:
                    return logoBase64;
                case TemplateTagTypes.ReturnedNotScannedAssets:
                    return string.Empty;
                case TemplateTagTypes.DeliveredNotScannedAssets:
                    return string.Empty;
                // Only a DeliveryAction has ControlStr; other action kinds, or a null value, print
                // an empty string.
                case TemplateTagTypes.Invoice:
                    return (action as DeliveryAction)?.ControlStr ?? string.Empty;
                case TemplateTagTypes.PurchaseOrder:
                    // Reached for actions without an order dictionary; for a DeliveryAction with
                    // an Order the dictionary entry, which prefers the action's own purchase
                    // order, has already answered.
                    return action.GetActionData<string>(ActionDataType.PurchaseOrder);
                case TemplateTagTypes.HolderStr:
                    return action.Holder == null ? string.Empty : action.Holder.MId;
                case TemplateTagTypes.DeliveredBy:
                    return userDisplayName;
                case TemplateTagTypes.CurrentDate:
                    // Uses the local time at the moment of printing, not the delivery time;
                    // DeliveredDate is the tag that reads the action's printed or finished date.
                    var now = DateTime.Now;
                    return now.ToShortDateString() + " " + now.ToShortTimeString();
                case TemplateTagTypes.Signature:
                    // Side effect: the signature bytes are stored on the tag object for the
                    // renderer to draw, while the returned text is only the signer's name.
                    if (templateTag is ReceiptPrinting.TemplateEngine.SignatureTemplateTag signatureTemplateTag)
                    {
                        signatureTemplateTag.ImageBytes = action.SignatureData?.Bytes;
                    }

                    return action.SignersName;
                case TemplateTagTypes.SignatureImage:
                    // A missing or empty signature prints the PrintConstants.EmptySignatureBase64
                    // placeholder instead of an empty string, so an image is always emitted.
                    return action.SignatureData == null || !action.SignatureData.HasContent
                        ? PrintConstants.EmptySignatureBase64
                        : Convert.ToBase64String(action.SignatureData.Bytes);
                case TemplateTagTypes.DynamicFormField:
                    // Plain form fields print their stored value; signature fields are turned from
                    // their serialized SignatureData JSON into a Base64 image string.
                    return GetDynamicFormFieldValue(
                        templateTag,
                        action,
                        fieldValue => GetBase64StringFromSignatureData(fieldValue));
                case TemplateTagTypes.DynamicFormSignatureField:
                    // The stored signature JSON is deserialized into SignatureData and its bytes
                    // are put on the tag for the renderer. The case then breaks, so the printed
                    // text is the tag's TextToPrint rather than the signature data.
                    if (templateTag is ReceiptPrinting.TemplateEngine.DynamicFormSignatureFieldTemplateTag dynamicSignatureTag)
                    {
                        var dynamicFormSignature = GetDynamicFormFieldValue(
                            templateTag,
                            action,
                            fieldValue => { return fieldValue.Value; });

                        dynamicSignatureTag.ImageBytes = dynamicFormSignature.NullOr(
                            val => JsonConvert.DeserializeObject<SignatureData>(val).Bytes);
                    }

                    break;
                case TemplateTagTypes.DeliveredDate:
                    // Chooses between the printed date, the finished date and the current time;
                    // GetDeliveredDate explains the order.
                    return GetDeliveredDate(action.PrintedDate, action.Finished, templateTag.FormatString);
                case TemplateTagTypes.RecordNote:
                    return action.GetActionData<string>(ActionDataType.RecordNotes);
                case TemplateTagTypes.TotalDeliveredAssetCount:
                    // A TotalByOwnerFlagTag narrows the count to one owner flag; without it the
                    // owner-flag filter inside the helper matches every item. HasBulkDeliveriesTag
                    // tells the helper whether bulk deliveries are listed separately on this
                    // template.
                    return templateTag is HtmlPrinting.TotalByOwnerFlagTag t7
                        ? GetDeliveredItemsCount(action, templateDetails.HasBulkDeliveriesTag, t7.OwnerFlagId)
                        : GetDeliveredItemsCount(action, templateDetails.HasBulkDeliveriesTag);
                case TemplateTagTypes.TotalReturnedAssetCount:
                    return templateTag is HtmlPrinting.TotalByOwnerFlagTag t8
                        ? GetReturnedAssetsCount(action, t8.OwnerFlagId)
                        : GetReturnedAssetsCount(action);
                case TemplateTagTypes.DnsItemCount:
                    return templateTag is HtmlPrinting.TotalByOwnerFlagTag t9
                        ? GetDnsItemCount(action, t9.OwnerFlagId)
                        : GetDnsItemCount(action);
                case TemplateTagTypes.RnsItemCount:
                    // Sums the quantities of returned not-scanned assets. With an owner-flag tag,
                    // only entries whose owner flag id equals the tag's flag count, so entries
                    // without an owner flag are left out.
                    if (templateTag is HtmlPrinting.TotalByOwnerFlagTag totalRnsCountByOwnerTag)
                    {
                        return action.NotScannedAssets.Where(a => a.IsReturn && a.OrderItemOwnerFlag?.Id == totalRnsCountByOwnerTag.OwnerFlagId)
                            .Sum(a => a.Quantity)
                            .ToString(CultureInfo.InvariantCulture);
                    }

                    return action.NotScannedAssets.Where(a => a.IsReturn).Sum(a => a.Quantity)
                        .ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.TotalDeliveredUniqueAssetCount:
                    return templateTag is HtmlPrinting.TotalByOwnerFlagTag t10
                        ? GetTotalDeliveredUniqueAssetsCount(action, templateDetails.HasBulkDeliveriesTag, t10.OwnerFlagId)
                        : GetTotalDeliveredUniqueAssetsCount(action, templateDetails.HasBulkDeliveriesTag);
                case TemplateTagTypes.TotalReturnedUniqueAssetCount:
                    // With an owner-flag tag, only returned scanned assets with that exact
                    // OrderItemOwnerFlagId are counted; otherwise every returned asset counts.
                    // Each asset entry counts as one, whatever its quantity.
                    if (templateTag is HtmlPrinting.TotalByOwnerFlagTag totalRetUniqAssetByOwner)
                    {
                        return action.Assets.Where(a => a.OrderItemOwnerFlagId == totalRetUniqAssetByOwner.OwnerFlagId)
                            .Count(a => a.IsReturn)
                            .ToString(CultureInfo.InvariantCulture);
                    }

                    return action.Assets.Count(a => a.IsReturn)
                        .ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.AllDeliveredAssets:
                    // The boolean selects delivered (true) or returned (false) assets, and bulk
                    // delivery entries are dropped when the template lists them separately.
                    return GetAllUniqueAssets(action, true, templateDetails.HasBulkDeliveriesTag);
                case TemplateTagTypes.AllReturnedAssets:
                    return GetAllUniqueAssets(action, false, templateDetails.HasBulkDeliveriesTag);
                case TemplateTagTypes.RecordLotsAll:
                    // The two booleans choose the sources: asset lots together with not-scanned
                    // lots, hard-good lots, or both. For example, RecordAssetLots passes true and
                    // false, so hard-good lot data is not read.
                    return GetRecordLots(action, true, true);
                case TemplateTagTypes.RecordAssetLots:
                    return GetRecordLots(action, true, false);
                case TemplateTagTypes.RecordHardGoodLots:
                    return GetRecordLots(action, false, true);
                case TemplateTagTypes.RecordLotsAllWithAssets:
                    return GetRecordLotsAllWithAssets(action);
                case TemplateTagTypes.BranchLocation:
                    // Each origin-location tag asks the deliveries service for the location id and
                    // loads the location again; no result is cached here. A missing location
                    // prints null for the name and an empty string for the MId.
                    return GetOriginLocation(action)?.Name;
                case TemplateTagTypes.Truck:
                    return action.Truck?.Name;
                case TemplateTagTypes.SignerName:
                    var signerName = action.SignersName;
                    // The localized "signer name" label is added only when a name exists, so an
                    // unsigned receipt prints nothing rather than a bare label.
                    return !signerName.HasValue()
                        ? string.Empty
                        : $"{LocalizableStrings.SignerName}: {signerName}";
                case TemplateTagTypes.TripNumber:
                    return GetTripNumber(action);
                case TemplateTagTypes.DriverName:
                    return userDisplayName;
                case TemplateTagTypes.BranchLocationMId:
                    return GetOriginLocation(action)?.MId ?? string.Empty;
                case TemplateTagTypes.CustomerTaxId:
                    // These read custom info from the holder or truck; a missing holder or truck
                    // yields null.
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
                    // The tag's ItemIdentifier chooses where the item id comes from, and the id is
                    // written back onto the tag. An identifier outside these four keeps whatever
                    // ItemId the tag already had. InventoryLocationId falls back to the session
                    // truck when no inventory location is set.
                    if (templateTag is HtmlPrinting.CustomInfoHtmlTemplateTag customInfoTag)
                    {
                        if (customInfoTag.ItemIdentifier == "BranchLocationId")
                        {
                            customInfoTag.ItemId = GetOriginLocation(action)?.TId ?? 0;
                        }
                        else if (customInfoTag.ItemIdentifier == "HolderId")
                        {
                            customInfoTag.ItemId = action.Holder?.TId ?? 0;
                        }
                        else if (customInfoTag.ItemIdentifier == "TruckId")
                        {
                            customInfoTag.ItemId = preferencesManager.AuthenticationSession.Truck?.TId ?? 0;
                        }
                        else if (customInfoTag.ItemIdentifier == "InventoryLocationId")
                        {
                            customInfoTag.ItemId = preferencesManager.AuthenticationSession.InventoryLocation?.TId ?? preferencesManager.AuthenticationSession.Truck?.TId ?? 0;
                        }

                        // Zero, meaning no source object was found, and negative ids skip the
                        // lookup. A positive id with no matching custom info prints an empty
                        // string, because that is the default passed.
                        if (customInfoTag.ItemId > 0)
                        {
                            return GetFirstCustomInfoStringValueFor(customInfoTag.ItemId, customInfoTag.TypeId, string.Empty);
                        }
                    }

                    return string.Empty;
                case TemplateTagTypes.GrandTotal:
                    // Each totals tag recomputes all three totals; for actions other than
                    // DeliveryAction TryGetTotals returns false and the tag prints empty.
                    return TryGetTotals(action, out var grandTotals) ? grandTotals.GrandTotal : string.Empty;
                case TemplateTagTypes.TaxTotal:
                    return TryGetTotals(action, out var taxTotals) ? taxTotals.TaxTotal : string.Empty;
                case TemplateTagTypes.SubTotal:
                    return TryGetTotals(action, out var subTotals) ? subTotals.SubTotal : string.Empty;
                case TemplateTagTypes.TaxRate:
                    // Empty when the action is not a delivery or no selected line item has a tax
                    // rate; otherwise the highest tax rate among the selected lines is printed.
                    return GetTaxRate(action, out var taxRate) ? taxRate?.Normalize() ?? string.Empty : string.Empty;
                case TemplateTagTypes.CarrierName:
                    return GetCarrierName(action);
                case TemplateTagTypes.CarrierTaxId:
                    return GetCarrierTaxId(action);
                case TemplateTagTypes.TotalDeliveredPackQuantity:
                    // Counts pack or bundle entries one each, unlike the *IncludingPackedAssets
                    // tags, which add up the quantities held inside packs.
                    return action.Assets.Count(ae => ae.IsPackOrBundle && ae.IsShip)
                        .ToInvariantString();
                case TemplateTagTypes.TotalDeliveredQuantityIncludingPackedAssets:
                    return GetTotalQuantityIncludingPackedAssets(action, true);
                case TemplateTagTypes.TotalReturnedPackQuantity:
                    return action.Assets.Count(ae => ae.IsPackOrBundle && ae.IsReturn)
                        .ToInvariantString();
                case TemplateTagTypes.TotalReturnedQuantityIncludingPackedAssets:
                    return GetTotalQuantityIncludingPackedAssets(action, false);

                // These tags always print an empty string here, whatever the action holds.
                case TemplateTagTypes.Building:
                case TemplateTagTypes.Room:
                case TemplateTagTypes.Person:
                case TemplateTagTypes.Carrier:
                case TemplateTagTypes.CarrierTrackingNumber:
                    return string.Empty;
                case TemplateTagTypes.Barcode:
                    // For Barcode the tag's TextToPrint is taken as the name of a property on the
                    // runtime action type, and that property's value is printed.
                    return GetRecordProperty(action, templateTag.TextToPrint);
                case TemplateTagTypes.PaymentNotes:
                    // The order's payment collection comments; inside a payment context the
                    // payment handler answers PaymentNotes with the payment's own notes before
                    // this case is reached.
                    return (action as DeliveryAction)?.Order?.PaymentCollectionComments;
            }

            // Every tag that broke out of the switch, or is not handled by it, prints its literal
            // template text.
            return templateTag.TextToPrint;
        }

        /// <summary>
        /// The field value is SignatureData serialized as JSON; its bytes are returned as Base64.
        /// An empty value returns null, so no image is produced.
        /// </summary>
        private string GetBase64StringFromSignatureData(DynamicFormFieldValue fieldValue)
        {
            if (string.IsNullOrEmpty(fieldValue.Value))
                return null;

            return Convert.ToBase64String(JsonConvert.DeserializeObject<SignatureData>(fieldValue.Value).Bytes);
        }

        /// <summary>
        /// Signature fields go through transformSignatureField and every other control type returns
        /// its raw value. A tag that is not a dynamic-form tag, a missing field or a field without
        /// a value all give an empty string.
        /// </summary>
        private string GetDynamicFormFieldValue(
            ITemplateTag templateTag,
            BaseDeliveryAction action,
            Func<DynamicFormFieldValue, string> transformSignatureField)
        {
            if (!(templateTag is IDynamicFormFieldTemplateTag dynamicFormFieldTag))
                return string.Empty;

            try
            {
                // The null second argument is the default returned when the action has no value
                // for this form field id, and the check below then returns an empty string.
                var formFieldValue = action.GetDynamicFormField(dynamicFormFieldTag.FormFieldId, null);
                if (formFieldValue != null && formFieldValue.Value.HasValue())
                {
                    return formFieldValue.FormControlType == DynamicFormControlType.Signature
                        ? transformSignatureField(formFieldValue)
                        : formFieldValue.Value;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or transforming the field is tracked with the form
                // field id and turned into an empty string, so one bad field does not stop the
                // rest of the receipt.
                eventTracker.TrackException(
                    ex,
                    new Dictionary<string, string>
                    {
                        {"DynamicFormFieldId", dynamicFormFieldTag.FormFieldId.ToString()}
                    });
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same guards and error handling as the overload above, but getValue is applied to every
        /// field with a value, whatever its control type.
        /// </summary>
        private string GetDynamicFormFieldValue(
            ITemplateTag templateTag,
            IAction action,
            Func<DynamicFormFieldValue, string> getValue)
        {
            if (!(templateTag is IDynamicFormFieldTemplateTag dynamicFormFieldTag))
                return string.Empty;

            try
            {
                var formFieldValue = action.GetDynamicFormField(dynamicFormFieldTag.FormFieldId, null);
                if (formFieldValue != null && formFieldValue.Value.HasValue())
                {
                    return getValue(formFieldValue);
                }
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(
                    ex,
                    new Dictionary<string, string>
                    {
                        {"DynamicFormFieldId", dynamicFormFieldTag.FormFieldId.ToString()}
                    });
                return string.Empty;
            }

            return string.Empty;
        }

        /// <summary>
        /// Entry point for tags inside item sections. The runtime type of context picks the
        /// handler, and each handler passes tags it does not own back to the plain GetTagValue, so
        /// order and action tags still work inside item rows.
        /// </summary>
        public string GetTagValue<T>(
            TemplateDetails templateDetails,
            ITemplateTag templateTag,
            BaseDeliveryAction action,
            T context)
        {
            if (templateDetails == null || templateTag == null)
                return string.Empty;

            // A section with no current item resolves the tag at action level.
            if (context == null)
                return GetTagValue(templateDetails, templateTag, action);

            // Cases are tested from top to bottom and the first matching type wins, so moving a
            // broader type above a narrower one would change which handler runs. Unrecognised
            // context types resolve at action level.
            switch (context)
            {
                case OrderLineItem lineItem:
                    return GetLineItemTagValue(templateDetails, templateTag, action, lineItem);
                case AssetEntryBase asset:
                    return GetAssetTagValue(templateDetails, templateTag, action, asset);
                case DeliveryReceiptTemplateTagContextRepository.NotScannedByAssetTypeGroup nsGroup:
                    return GetNotScannedsByTypeSummaryTagValue(templateDetails, templateTag, action, nsGroup);
                case IGrouping<ProductCode, AssetEntryBase> productCodeGroup:
                    return GetAssetsByProductCodeTagValue(templateDetails, templateTag, action, productCodeGroup);
                case HardGoodEntry hardGood:
                    return GetHardGoodsByProductCodeTagValue(templateDetails, templateTag, action, hardGood);
                case ServiceItemEntry serviceItem:
                    return GetServiceItemsByProductCodeTagValue(templateDetails, templateTag, action, serviceItem);
                case Payment payment:
                    return GetPaymentTagValue(templateDetails, templateTag, action, payment);
                case DeliveryGuideNumber guideNumber:
                    return GetDeliveryGuideNumberTagValue(templateDetails, templateTag, action, guideNumber);
                case CompositeProductCodeLineItem lineItem:
                    return GetLineItemTagValue(templateDetails, templateTag, action, lineItem);
                default:
                    return GetTagValue(templateDetails, templateTag, action);
            }
        }

        /// <summary>
        /// Handles the tags that describe one order line; any other tag falls back to action-level
        /// resolution.
        /// </summary>
        private string GetLineItemTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, OrderLineItem lineItem)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return lineItem.GetCode();
                case TemplateTagTypes.PDesc:
                    // An empty description prints the localized "no description available" text
                    // instead of a blank.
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
                    // The owner-flag tags print an empty string when the line has no owner flag or
                    // the chosen field is empty.
                    return lineItem.OrderItemOwnerFlag?.DisplayCode.ValueOr(string.Empty) ?? string.Empty;
                case TemplateTagTypes.OwnPrintDesc:
                    return lineItem.OrderItemOwnerFlag?.PrintDescription.ValueOr(string.Empty) ?? string.Empty;
                case TemplateTagTypes.OwnAccountingCode:
                    return lineItem.OrderItemOwnerFlag?.AccountingCode.ValueOr(string.Empty) ?? string.Empty;
                case TemplateTagTypes.OrderQty:
                    return lineItem.OrderedQuantityTotal.Normalize();
                case TemplateTagTypes.DeliverQty:
                    // Order charge and service item lines always print a delivered quantity of 1,
                    // whatever their shipped totals say.
                    return lineItem.IsOrderChargeLineItem || lineItem.IsServiceItemLineItem
                        ? 1.ToInvariantString()
                        : lineItem.ActualShipQuantityTotal.Normalize();
                case TemplateTagTypes.ReturnQty:
                    return lineItem.ActualReturnQuantity.ToInvariantString();
                case TemplateTagTypes.HazMat:
                    // Prints the hazard identifier and UN number separated by one space, for
                    // example "X Y"; a line without a product code prints nothing.
                    return lineItem.ProductCode != null
                        ? $"{lineItem.ProductCode.UNHazardIdentifier} {lineItem.ProductCode.UNNumber}"
                        : string.Empty;
                case TemplateTagTypes.UNNumber:
                    return lineItem.ProductCode != null ? lineItem.ProductCode.UNNumber : string.Empty;
                case TemplateTagTypes.UNHazardClass:
                    return lineItem.ProductCode != null ? lineItem.ProductCode.UNHazardIdentifier : string.Empty;
                case TemplateTagTypes.LineItemComments:
                    return lineItem.Comments;
                case TemplateTagTypes.Lots:
                    // The lot, expiration, price and volume helpers print empty for actions that
                    // are not a DeliveryAction.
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
                    // Fixed three decimals in the current culture, so a capacity of 1.5 prints
                    // "1.500"; a line without a composite product code returns null.
                    return lineItem.CompositeProductCode?.Capacity.ToString("F3");
                case TemplateTagTypes.CompositeProductCodeCapacityUnitOfMeasure:
                    return lineItem.CompositeProductCode?.CapacityUnitOfMeasure;
                case TemplateTagTypes.CompositeProductCodeCoreDescription:
                    return GetCoreCompositeProductCodeDescriptionFor(lineItem);
                case TemplateTagTypes.CompositeProductCodeCoreName:
                    return GetCoreCompositeProductCodeNameFor(lineItem);
                case TemplateTagTypes.CompositeProductCodeTotalVolumeDelivered:
                    // Capacity multiplied by the shipped quantity; see
                    // GetTotalVolumeDeliveredForCompositeProductCode.
                    return GetTotalVolumeDeliveredForCompositeProductCode(lineItem);
                case TemplateTagTypes.DeliveredPackQuantity:
                    return lineItem.DeliveredPackQuantity.ToInvariantString();
                case TemplateTagTypes.DeliveredQuantityIncludingPackedAssets:
                    return lineItem.DeliveredQuantityIncludingPackedAssets.Normalize();
                case TemplateTagTypes.ReturnedPackQuantity:
                    return lineItem.ReturnedPackQuantity.ToInvariantString();
                case TemplateTagTypes.ReturnedQuantityIncludingPackedAssets:
                    return lineItem.ReturnedQuantityIncludingPackedAssets.Normalize();
                default:
                    return GetTagValue(templateDetails, templateTag, action);
            }
        }

        /// <summary>
        /// Composite line items answer only the lots-with-components tag from their own precomputed
        /// text; every other tag resolves at action level.
        /// </summary>
        private string GetLineItemTagValue(
            TemplateDetails templateDetails, 
            ITemplateTag templateTag, 
            BaseDeliveryAction action, 
            CompositeProductCodeLineItem lineItem)
        {
            if (templateTag.TagType == TemplateTagTypes.LineItemLotsWithProductCodeComponents)
            {
                return lineItem.LotsWithDeliveredVolumes;
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Asset rows. Scanned AssetEntry fields come first, then product-code and not-scanned lot
        /// tags, then bulk-tank volume tags for shipped tanks; anything left resolves at action
        /// level.
        /// </summary>
        public string GetAssetTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action,
            AssetEntryBase asset)
        {
            if (asset is AssetEntry)
            {
                switch (templateTag.TagType)
                {
                    case TemplateTagTypes.Barcode:
                    case TemplateTagTypes.AssetBarcode:
                        return ((AssetEntry) asset).TagForDisplay;
                    case TemplateTagTypes.AssetSerialNumber:
                        return ((AssetEntry) asset).SerialNumber;
                    case TemplateTagTypes.AssetLotNumber:
                        return ((AssetEntry) asset).LotNumber;
                    case TemplateTagTypes.AssetExpirationDate:
                        // A missing date or DateTime.MinValue prints empty. Otherwise the tag's
                        // format string is used, or the short date pattern "d" when the tag has
                        // none.
                        return ((AssetEntry) asset).ExpDate.HasValue && ((AssetEntry) asset).ExpDate.Value > DateTime.MinValue
                            ? ((AssetEntry)asset).ExpDate?.ToString(string.IsNullOrEmpty(templateTag.FormatString) ? "d" : templateTag.FormatString)
                            : string.Empty;
                }
            }
            
            switch(templateTag.TagType)
            {
                case TemplateTagTypes.AssetProductCode:
                    // A bulk tank with an item number for bulk fills prints that number in place
                    // of the product code name.
                    return asset is BulkTankEntry entry && entry.ItemNumberForBulkFills.HasValue()
                        ? entry.ItemNumberForBulkFills
                        : asset.ProductCode.Name;
                case TemplateTagTypes.AssetProductCodeShortDesc:
                    return asset.ProductCode.ShortDescription;
                // Shipped not-scanned entries print their lot numbers, found by product code,
                // owner flag and line number, as "LOT(quantity)" items joined with commas.
                case TemplateTagTypes.AssetLotNumber when asset is NotScannedAssetEntry && asset.IsShip:
                    var nsAsset = (NotScannedAssetEntry)asset;
                    var lotNumbers = GetNsOrHardGoodLots(
                        action,
                        nsAsset.ProductCode.Id,
                        nsAsset.OrderItemOwnerFlag?.Id,
                        nsAsset.LineNumber,
                        false);
                    if (lotNumbers != null && lotNumbers.Any())
                    {
                        return string.Join(", ", lotNumbers);
                    }
                    // With no lots the case breaks, and control continues to the bulk-tank check
                    // and then the action-level fallback.
                    break;
            }
            // Volume tags are answered here only for shipped bulk tank entries; returned tanks and
            // other assets send these tags to the action-level fallback.
            if (asset is BulkTankEntry bulkTankEntry && asset.IsShip)
            {
                switch (templateTag.TagType)
                {
                    case TemplateTagTypes.AssetVolume:
                        var volumeReading = bulkTankEntry.VolumeReading;
                        // A tank without a reading returns null; ToCultureString formats the
                        // filled volume.
                        return volumeReading == null ? null : volumeReading.VolumeFilled.ToCultureString();
                    case TemplateTagTypes.AssetVolumeUnitOfMeasure:
                        return bulkTankEntry.VolumeUnitOfMeasure?.Code;
                    case TemplateTagTypes.AssetVolumeWithUnitOfMeasure:
                        var bulkVolumeReading = bulkTankEntry.VolumeReading;
                        // A reading of 120 with unit code L prints "120 L"; with no reading only
                        // the space and the code remain.
                        return bulkVolumeReading?.VolumeFilled.ToCultureString() + " " + bulkTankEntry.VolumeUnitOfMeasure?.Code;
                }
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Summary rows for not-scanned assets grouped by asset type: the type's full name and the
        /// delivered and returned totals, printed in invariant culture.
        /// </summary>
        public string GetNotScannedsByTypeSummaryTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, DeliveryReceiptTemplateTagContextRepository.NotScannedByAssetTypeGroup nsGroup)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.NotScannedItem:
                    return nsGroup.AssetType.FullName;
                case TemplateTagTypes.LineItemDNSTotal:
                    return nsGroup.DeliveredTotal.ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.LineItemRNSTotal:
                    return nsGroup.ReturnedTotal.ToString(CultureInfo.InvariantCulture);
                default:
                    return GetTagValue(templateDetails, templateTag, action);
            }
        }

        /// <summary>
        /// Rows for assets grouped by product code; the group key supplies code, description and
        /// hazard data, and the members supply quantities, barcodes and serial numbers.
        /// </summary>
        public string GetAssetsByProductCodeTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, IGrouping<ProductCode, AssetEntryBase> productCodeGroup)
        {
            var productCode = productCodeGroup.Key;
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return productCode.Name;
                case TemplateTagTypes.PDesc:
                    return productCode.GetDescription();
                case TemplateTagTypes.ItemQuantity:
                    // Scanned entries count one each and not-scanned entries add their quantity,
                    // so 4 scanned cylinders plus a not-scanned entry of 3 give 7.
                    var quantity = productCodeGroup.OfType<AssetEntry>().Count()
                        + productCodeGroup.OfType<NotScannedAssetEntry>().Sum(ns => ns.Quantity);
                    return quantity.ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.ItemUnitOfMeasure:
                    // A group with members prints the localized cylinder abbreviation as its unit;
                    // an empty group prints nothing.
                    return productCodeGroup.Any()
                        ? LocalizableStrings.CylinderUnitOfMeasureAbbreviation
                        : string.Empty;
                case TemplateTagTypes.UNNumber:
                    return productCode.UNNumber;
                case TemplateTagTypes.UNHazardClass:
                    return productCode.UNHazardIdentifier;
                case TemplateTagTypes.ItemIdentifiers:
                    // Formatting of the barcode and serial number lists is left to the template
                    // details, which receive the tag and every entry in the group.
                    return templateDetails.FormatBarcodes(templateTag, productCodeGroup.ToArray());
                case TemplateTagTypes.ItemSerialNumbers:
                    return templateDetails.FormatSerialNumbers(templateTag, productCodeGroup.ToArray());
                case TemplateTagTypes.LineItemComments:
                    // Takes the comments of the first selected asset line item for this product
                    // code that has comments.
                    return GetFirstLineItemCommentsFor(
                        productCode.Id, action, oli => oli.IsAssetLineItem);
                case TemplateTagTypes.CompositeProductCodeNameDescriptionCapacity:
                    // Uses the composite product code's formatted name, description and capacity,
                    // and falls back to "name description" of the plain product code.
                    return GetCompositeProductCodeValueFor(
                        productCode,
                        cpc => cpc.NameDescriptionCapacityFormatted,
                        $"{productCode.Name} {productCode.Description}");
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Returns getValue of this product's composite product code, or the fallback when the
        /// configuration is not valid or the value is empty. The composite code is created on first
        /// use and cached by product code id.
        /// </summary>
        private string GetCompositeProductCodeValueFor(
            ProductCode productCode,
            Func<CompositeProductCode, string> getValue,
            string fallback)
        {
            if (compositeProductCodeConfiguration.IsNotValid)
            {
                return fallback;
            }

            if (compositeProductCodeMap.DoesNotContainKey(productCode.Id))
            {
                var newCompositeProductCode = compositeProductCodeConfiguration.CreateCompositeProductCode(productCode);
                compositeProductCodeMap.Add(productCode.Id, newCompositeProductCode);
            }

            var compositeProductCode = compositeProductCodeMap[productCode.Id];

            var compositeProductCodeValue = getValue(compositeProductCode);

            if (!compositeProductCodeValue.HasValue())
            {
                return fallback;
            }

            return compositeProductCodeValue;
        }

        /// <summary>
        /// Hard-good rows print the hard-good product code's name, description and quantity; other
        /// tags resolve at action level.
        /// </summary>
        private string GetHardGoodsByProductCodeTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, HardGoodEntry hardGood)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return hardGood.HardGoodProductCode.Name;
                case TemplateTagTypes.PDesc:
                    return hardGood.HardGoodProductCode.Description;
                case TemplateTagTypes.ItemQuantity:
                    return hardGood.Quantity.Normalize();
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// A service item row always reports a quantity of 1.
        /// </summary>
        private string GetServiceItemsByProductCodeTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, ServiceItemEntry serviceItem)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return serviceItem.ServiceProductCode.Name;
                case TemplateTagTypes.PDesc:
                    return serviceItem.ServiceProductCode.Description;
                case TemplateTagTypes.ItemQuantity:
                    return 1.ToInvariantString();
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Not reached through the GetTagValue&lt;T&gt; dispatch, which has no case for order
        /// charges; callers invoke it directly. Code and description come from the charge line, and
        /// other tags resolve at action level.
        /// </summary>
        public string GetOrderChargesTagValue(
            TemplateDetails templateDetails,
            ITemplateTag templateTag,
            BaseDeliveryAction action,
            OrderLineItem orderCharge)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return orderCharge.DisplayName;
                case TemplateTagTypes.PDesc:
                    return orderCharge.Description;
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Payment rows. PaymentNotes here returns the payment's own notes, which hides the
        /// action-level PaymentNotes case for tags inside a payment section.
        /// </summary>
        private string GetPaymentTagValue(
            TemplateDetails templateDetails, ITemplateTag templateTag, BaseDeliveryAction action, Payment payment)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PaymentMethod:
                    return payment.PaymentMethodAsString;
                case TemplateTagTypes.PaymentMethodDetailed:
                    return payment.PaymentMethodFormatted;
                case TemplateTagTypes.PaymentCheckNumber:
                    return payment.CheckNumber;
                case TemplateTagTypes.PaymentAmount:
                    return payment.DisplayValueWithCurrency;
                case TemplateTagTypes.PaymentNotes:
                    return payment.Notes;
            }

            return GetTagValue(templateDetails, templateTag, action);
        }
        private string GetDeliveryGuideNumberTagValue(
            TemplateDetails templateDetails,
            ITemplateTag templateTag,
            BaseDeliveryAction action,
            DeliveryGuideNumber guideNumber)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.ElectronicGuideNumberTypeAndValue:
                    // This tag needs a format string. Without one the event is tracked and a
                    // localized message naming the tag is printed in place of the value.
                    if (string.IsNullOrEmpty(templateTag.FormatString))
                    {
                        const string eventName = "Required format string missing for delivery receipt template tag 'ElectronicGuideNumberTypeAndValue'";
                        eventTracker.TrackEvent(eventName);
                        return LocalizableStrings.TemplateTagMissingRequiredFormatStringX0.FormatUsing("ElectronicGuideNumberTypeAndValue");
                    }

                    // The format string is a pattern in which $type and $value are replaced; for
                    // example "$type: $value" with type T and values V prints "T: V".
                    return templateTag.FormatString
                        .Replace("$type", guideNumber.Type.ClientGivenName)
                        .Replace("$value", guideNumber.Values);
            }

            return GetTagValue(templateDetails, templateTag, action);
        }

        /// <summary>
        /// Adds the payment amounts of a delivery. Non-delivery actions and deliveries without
        /// payments print zero in the device's default currency.
        /// </summary>
        private string GetTotalPaymentAmount(BaseDeliveryAction action)
        {
            if (!(action is DeliveryAction deliveryAction))
                return GetZeroPaymentAmount();

            if (deliveryAction.Payments.None())
                return GetZeroPaymentAmount();

            // Currencies are compared by ISO symbol. Payments of 10 in one currency and 5 in
            // another therefore produce an empty string rather than 15.
            if (deliveryAction.Payments.Select(p => p.CurrencyIsoSymbol).Distinct().Count() > 1)
            {
                // payments cannot be added if contain different currency
                // therefore total amount cannot be retrieved
                return string.Empty;
            }

            // The sum is shown in the first payment's currency, which the check above has shown to
            // be shared by all payments.
            var sum = deliveryAction.Payments.Sum(p => p.Amount);
            var paymentCurrency = deliveryAction.Payments.First().MonetaryAmount.Currency;

            return new MonetaryAmount
            {
                Currency = paymentCurrency,
                Value = sum
            }.DisplayValueWithCurrency;
        }

        /// <summary>
        /// Zero formatted in the default currency from the device configuration, so "no payments"
        /// still prints an amount with a currency.
        /// </summary>
        private string GetZeroPaymentAmount()
        {
            return new MonetaryAmount
            {
                Value = 0m,
                Currency = deviceConfig.CurrencyConfiguration.DefaultCurrency
            }.DisplayValueWithCurrency;
        }

        /// <summary>
        /// The property is looked up by name on the runtime type, so properties of derived action
        /// classes are found too. An unknown name prints empty, and a null value prints empty
        /// through the string concatenation.
        /// </summary>
        private static string GetRecordProperty(BaseDeliveryAction action, string propertyName)
        {
            var property = action.GetType().GetRuntimeProperty(propertyName);
            return property == null
                ? string.Empty
                : (property.GetValue(action, null) + "");
        }

        /// <summary>
        /// The printed date is used when set and later than DateTime.MinValue, otherwise the
        /// finished date when later than MinValue, otherwise the current time. The "g" pattern,
        /// short date plus short time, is the default format.
        /// </summary>
        private static string GetDeliveredDate(
            DateTime? actionPrintedDate, DateTime actionFinishedDate, string formatString)
        {
            var format = string.IsNullOrEmpty(formatString) ? "g" : formatString;

            if (actionPrintedDate.HasValue && actionPrintedDate.Value > DateTime.MinValue)
            {
                // UTC values are converted to local time before formatting so the receipt shows
                // device-local time.
                if (actionPrintedDate.Value.Kind == DateTimeKind.Utc)
                {
                    actionPrintedDate = actionPrintedDate.Value.ToLocalTime();
                }

                return actionPrintedDate.Value.ToString(format);
            }

            if (actionFinishedDate > DateTime.MinValue)
            {
                if (actionFinishedDate.Kind == DateTimeKind.Utc)
                {
                    actionFinishedDate = actionFinishedDate.ToLocalTime();
                }

                // UTC values were converted above. Values of other kinds are printed as stored.
                return actionFinishedDate.ToString(format);
            }

            var now = DateTime.Now;

            if (now.Kind == DateTimeKind.Utc)
            {
                now = now.ToLocalTime();
            }

            return now.ToString(format);
        }

        /// <summary>
        /// Adds shipped scanned assets (one each), shipped not-scanned quantities and hard-good
        /// quantities, plus one per service item. For example, 3 assets, not-scanned 2, hard goods
        /// 4.5 and 1 service item give 10.5. The owner flag filter does not apply to service items.
        /// </summary>
        private string GetDeliveredItemsCount(
            BaseDeliveryAction action, bool templateDisplaysBulkDeliveries, int? orderItemOwnerFlagId = default)
        {
            var deliveredItemsCount =
                action.Assets
                    .Count(a => a.IsShip && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId)) +
                action.NotScannedAssets.Where(a => a.IsShip && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity) +
                action.HardGoods.Where(hg => hg.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? hg.OrderItemOwnerFlagId)).Sum(hg => hg.Quantity) +
                action.ServiceItems.Count();

            if (templateDisplaysBulkDeliveries)
            {
                deliveredItemsCount -= action.BulkDeliveryEntries.Count(bd => bd.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? bd.OrderItemOwnerFlagId));
            }

            return deliveredItemsCount.Normalize();
        }
        /// <summary>
        /// Returned scanned assets count one each and returned not-scanned entries add their
        /// quantity; the owner flag filter works as in GetDeliveredItemsCount.
        /// </summary>
        private static string GetReturnedAssetsCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = default)
        {
            return
                (action.Assets.Count(a => a.IsReturn && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId)) +
                action.NotScannedAssets.Where(a => a.IsReturn && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity))
                .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Delivered not-scanned quantities plus hard-good quantities; scanned assets and service
        /// items are not part of this count.
        /// </summary>
        private static string GetDnsItemCount(BaseDeliveryAction action, int? orderItemOwnerFlagId = default)
        {
            return
                (action.NotScannedAssets.Where(a => a.IsShip && a.OrderItemOwnerFlag?.Id == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlag?.Id)).Sum(a => a.Quantity) +
                 action.HardGoods.Where(hg => hg.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? hg.OrderItemOwnerFlagId)).Sum(hg => hg.Quantity))
                .Normalize();
        }

        /// <summary>
        /// Counts shipped scanned asset entries one each, after the optional owner flag filter.
        /// Bulk delivery entries are excluded when the template shows them separately.
        /// </summary>
        private string GetTotalDeliveredUniqueAssetsCount(
            BaseDeliveryAction action, bool templateDisplaysBulkDeliveries, int? orderItemOwnerFlagId = default)
        {
            var assets = action.Assets.Where(a => a.IsShip && a.OrderItemOwnerFlagId == (orderItemOwnerFlagId ?? a.OrderItemOwnerFlagId));

            return (templateDisplaysBulkDeliveries
                    ? assets.Count(ae => !ae.IsBulkDelivery)
                    : assets.Count())
                    .ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lists the shipped (isShip true) or returned (isShip false) scanned assets, formats each
        /// according to the device's barcode and serial number option, and joins them with ", ".
        /// </summary>
        private string GetAllUniqueAssets(
            BaseDeliveryAction action, bool isShip, bool templateDisplaysBulkDeliveries)
        {
            var assetsWithSerialNumberOrIdentifier = action.Assets.Where(ast => ast.IsShip == isShip).ToList();

            if (templateDisplaysBulkDeliveries)
            {
                // Bulk delivery entries are removed here so they are not listed twice on templates
                // that show bulk deliveries in their own section.
                assetsWithSerialNumberOrIdentifier.RemoveAll(ae => ae.IsBulkDelivery);
            }

            var items = assetsWithSerialNumberOrIdentifier.Select(GetAssetInfoString);
            return string.Join(", ", items.ToArray());
        }

        /// <summary>
        /// The device's printing option picks the format. An option not handled below leaves the
        /// empty string, so that asset appears as an empty item in the joined list.
        /// </summary>
        private string GetAssetInfoString(AssetEntry assetEntry)
        {
            var formatted = string.Empty;
            switch (deviceConfig.ReceiptBarcodeSerialNumberPrintingOption)
            {
                case ReceiptBarcodeSerialNumberPrintingOptions.BarcodeAndSerialNumber:
                    // Barcode and serial number are joined by "/" only when both exist: "A12/S9"
                    // for both, "S9" with no barcode, "A12" with no serial number.
                    formatted = "{0}{2}{1}".FormatUsing(
                        assetEntry.TagForDisplay, 
                        assetEntry.SerialNumber,
                        assetEntry.TagForDisplay.HasValue() && assetEntry.SerialNumber.HasValue() ? "/" : string.Empty);
                    break;
                case ReceiptBarcodeSerialNumberPrintingOptions.BarcodeFallbackToSerialNumber:
                    // Prefixes show which identifier was printed, for example "BC:A12", or "SN:S9"
                    // when the barcode is empty.
                    formatted = assetEntry.TagForDisplay.DoesNotHaveValue() ? "SN:" + assetEntry.SerialNumber : "BC:" + assetEntry.TagForDisplay;
                    break;
                case ReceiptBarcodeSerialNumberPrintingOptions.SerialNumberFallbackToBarcode:
                    formatted = assetEntry.SerialNumber.DoesNotHaveValue() ? "BC:" + assetEntry.TagForDisplay : "SN:" + assetEntry.SerialNumber;
                    break;
            }

            return formatted;
        }

        /// <summary>
        /// Merges lot numbers from the chosen sources and adds up quantities per lot. Two shipped
        /// assets in lot L1 (1 each) plus not-scanned lot data of L1 with 3 print "L1(5)". Lots
        /// appear in the order they are first met.
        /// </summary>
        private string GetRecordLots(
            BaseDeliveryAction action, bool includeAssetLots, bool includeHardGoodLots)
        {
            var lotsWithQuantities = new List<LotNumberWithDecimalQuantity>();
            if (includeAssetLots)
            {
                // Each shipped scanned asset with a lot number counts as a quantity of 1 for its
                // lot.
                var assetLots = action.Assets
                    .Where(ast => ast.IsShip && ast.LotNumber.HasValue())
                    .Select(ast => ast.LotNumber);
                lotsWithQuantities.AddRange(
                    assetLots.Select(lot => new LotNumberWithDecimalQuantity
                    {
                        LotNumber = lot,
                        Quantity = 1.0m
                    }));
                // Not-scanned lot quantities are bundled with asset lots, so they are included
                // only when asset lots are requested.
                lotsWithQuantities.AddRange(GetNsOrHardGoodLotQuantities(
                    action,
                    ActionDataType.DeliveryNsLotNumbersWithQuantity));
            }

            if (includeHardGoodLots)
            {
                lotsWithQuantities.AddRange(GetNsOrHardGoodLotQuantities(
                    action,
                    ActionDataType.DeliveryHardGoodLotNumbersWithQuantity));
            }

            var lotStrings = lotsWithQuantities
                .GroupBy(lq => lq.LotNumber)
                .Select(grp => new LotNumberWithDecimalQuantity
                {
                    LotNumber = grp.Key,
                    Quantity = grp.Sum(q => q.Quantity)
                })
                .Select(ns => "{0}({1})".FormatUsing(ns.LotNumber, ns.Quantity.Normalize()));

            return string.Join(", ", lotStrings.ToArray());
        }
        
        /// <summary>
        /// Reads the lot line items stored on the action under the given data key and flattens
        /// their lot numbers. Only lots with a positive quantity are kept, and an action without
        /// such data yields an empty sequence.
        /// </summary>
        private static IEnumerable<LotNumberWithDecimalQuantity> GetNsOrHardGoodLotQuantities(
            BaseDeliveryAction action, 
            ActionDataType.ActionDataIndex<List<OrderLineItem>> nsOrHardGood)
        {
            var deliveryLotLines = action.GetActionData<List<OrderLineItem>>(nsOrHardGood);
            
            return deliveryLotLines.HasItems()
                ? deliveryLotLines
                    .SelectMany(li => li.LotNumbers)
                    .Where(liq => liq.Quantity > 0.0m)
                : Enumerable.Empty<LotNumberWithDecimalQuantity>();
        }

        /// <summary>
        /// The deliveries service decides the origin location id and the repository loads it; each
        /// call repeats both lookups.
        /// </summary>
        private Location GetOriginLocation(BaseDeliveryAction action)
        {
            var locationId = deliveriesService.GetOriginLocationId(action);
            return locationRepository.GetLocation(locationId);
        }

        /// <summary>
        /// An empty string for non-delivery actions, for orders without a trip number, and for
        /// deliveries without an order.
        /// </summary>
        private static string GetTripNumber(BaseDeliveryAction action)
        {
            if (!(action is DeliveryAction deliveryAction))
                return string.Empty;

            return string.IsNullOrEmpty(deliveryAction.Order?.TripNumber)
                ? string.Empty
                : deliveryAction.Order.TripNumber;
        }

        /// <summary>
        /// Builds the order-level tag values. Only a DeliveryAction with an Order gets entries;
        /// otherwise the empty dictionary lets GetTagValue fall through to its switch. Side effect:
        /// a missing sales point identifier or delivery counter is written onto the order before
        /// the values are read.
        /// </summary>
        private Dictionary<TemplateTagTypes, string> GetOrderValues(string formatString, BaseDeliveryAction action)
        {
            if (action is DeliveryAction deliveryAction && deliveryAction.Order is Order order)
            {
                // The session's inventory location takes precedence over its truck as the location
                // whose identifiers are used.
                var location = preferencesManager.AuthenticationSession.InventoryLocation ??
                              preferencesManager.AuthenticationSession.Truck;
                if (location != null)
                {
                    // An identifier already on the order is kept; otherwise the location's
                    // SalesPointIdentifier custom info is used, which may be null.
                    if (!order.SalesPointIdentifier.HasValue())
                    {
                        order.SalesPointIdentifier = GetSalesPointIdentifier(location.TId);
                    }

                    // A counter kept in preferences for this location beats the custom info value.
                    // Either way, a counter already on the order is never replaced.
                    if (preferencesManager.TruckDeliveryCounters.ContainsKey(location.TId))
                    {
                        if (!order.DeliveryCounter.HasValue)
                        {
                            order.DeliveryCounter = preferencesManager.TruckDeliveryCounters[location.TId];
                        }
                    }
                    else if (!order.DeliveryCounter.HasValue)
                    {
                        order.DeliveryCounter = GetDeliveryCounter(location.TId);
                    }
                }

                // Each display address is indexed from 0 to 4 below, so
                // DisplayAddressForDeliveryReceipts and EmptyDisplayAddress must each hold at
                // least five lines.
                var billFromAddress = order.BillFromAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
                var billToAddress = order.BillToAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
                var shipToAddress = order.ShipToAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;
                var shipFromAddress = order.ShipFromAddress?.DisplayAddressForDeliveryReceipts ?? Address.EmptyDisplayAddress;

                // Keys must be distinct, because the collection initializer calls Add and a
                // repeated key would throw. SalesPointIdentifier and DeviceIdentifier map to the
                // same value, and an ordered date without the tag's format uses "d".
                var list = new Dictionary<TemplateTagTypes, string>
                    {
                        {TemplateTagTypes.SalesInvoiceNumber, order.SalesInvoiceNumber ?? string.Empty},
                        {TemplateTagTypes.BillFromAddress1, billFromAddress[0]},
                        {TemplateTagTypes.BillFromAddress2, billFromAddress[1]},
                        {TemplateTagTypes.BillFromAddress3, billFromAddress[2]},
                        {TemplateTagTypes.BillFromAddress4, billFromAddress[3]},
                        {TemplateTagTypes.BillFromAddress5, billFromAddress[4]},
                        {TemplateTagTypes.BillFromPostalCode, order.BillFromAddress?.Zip ?? string.Empty},
                        {TemplateTagTypes.BillFromPhone, order.BillFromPhone},
                        {TemplateTagTypes.BillFromFax, order.BillFromFax},
                        {TemplateTagTypes.BillToAddress1, billToAddress[0]},
                        {TemplateTagTypes.BillToAddress2, billToAddress[1]},
                        {TemplateTagTypes.BillToAddress3, billToAddress[2]},
                        {TemplateTagTypes.BillToAddress4, billToAddress[3]},
                        {TemplateTagTypes.BillToAddress5, billToAddress[4]},
                        {TemplateTagTypes.BillToPostalCode, order.BillToAddress?.Zip ?? string.Empty},
                        {TemplateTagTypes.BillToPhone, order.BillToPhone},
                        {TemplateTagTypes.ShipToAddress1, shipToAddress[0]},
                        {TemplateTagTypes.ShipToAddress2, shipToAddress[1]},
                        {TemplateTagTypes.ShipToAddress3, shipToAddress[2]},
                        {TemplateTagTypes.ShipToAddress4, shipToAddress[3]},
                        {TemplateTagTypes.ShipToAddress5, shipToAddress[4]},
                        {TemplateTagTypes.ShipToPostalCode, order.ShipToAddress?.Zip ?? string.Empty},
                        {TemplateTagTypes.ShipToPhone, order.ShipToPhone},
                        {TemplateTagTypes.ShipFromAddress1, shipFromAddress[0]},
                        {TemplateTagTypes.ShipFromAddress2, shipFromAddress[1]},
                        {TemplateTagTypes.ShipFromAddress3, shipFromAddress[2]},
                        {TemplateTagTypes.ShipFromAddress4, shipFromAddress[3]},
                        {TemplateTagTypes.ShipFromAddress5, shipFromAddress[4]},
                        {TemplateTagTypes.ShipFromPostalCode, order.ShipFromAddress?.Zip ?? string.Empty},
                        {TemplateTagTypes.ReleaseNumber, order.ReleaseNumber},
                        {TemplateTagTypes.HolderName, GetHolderName(order, deliveryAction)},
                        {
                            TemplateTagTypes.OrderedDate,
                            order.OrderedDate?.ToString(string.IsNullOrEmpty(formatString) ? "d" : formatString) ??
                            string.Empty
                        },
                        {TemplateTagTypes.OrderedBy, order.OrderedBy},
                        {TemplateTagTypes.EnteredBy, order.EnteredBy},
                        {TemplateTagTypes.PaymentTerms, order.PaymentTerms},
                        {TemplateTagTypes.SalesOrderNumber, order.SalesOrderNumber},
                        {
                            TemplateTagTypes.PlannedDeliveryDate,
                            GetPlannedDeliveryDate(order, formatString)
                        },
                        {TemplateTagTypes.DeliveryTimeWindow, order.DeliveryTimeWindow},
                        {TemplateTagTypes.DeliveryMethod, order.DeliveryMethod},
                        {TemplateTagTypes.OrderComments, order.InvoiceNotes},
                        {TemplateTagTypes.CustomerComments, order.CustomerComments},
                        {TemplateTagTypes.SalesLocationComments, order.LocationComments},
                        {TemplateTagTypes.OrderTypeDesc, order.DocumentTypeDescription},
                        {
                            TemplateTagTypes.PurchaseOrder,
                            string.IsNullOrEmpty(deliveryAction.PurchaseOrder)
                                ? order.PurchaseOrderNumber
                                : deliveryAction.PurchaseOrder
                        },
                        {TemplateTagTypes.SalesPointIdentifier, order.SalesPointIdentifier},
                        {TemplateTagTypes.DeviceIdentifier, order.SalesPointIdentifier},
                        {TemplateTagTypes.DeliveryCounter, order.DeliveryCounterFormatted}
                    };

                return list;
            }

            return new Dictionary<TemplateTagTypes, string>();
        }

        /// <summary>
        /// Looks up the location's sales point identifier at most once per location for this
        /// instance; later calls read the cache.
        /// </summary>
        private string GetSalesPointIdentifier(int locationId)
        {
            if (!salesPointIdentifierMap.ContainsKey(locationId))
            {
                var value = GetFirstCustomInfoStringValueFor(locationId, CustomInfo.KnownTypes.SalesPointIdentifier);
                salesPointIdentifierMap.Add(locationId, value);
            }

            return salesPointIdentifierMap[locationId];
        }

        /// <summary>
        /// Same per-location caching for the DeliveryCounter custom info, read as an integer that
        /// may be null.
        /// </summary>
        private int? GetDeliveryCounter(int locationId)
        {
            if (!deliveryCounterMap.ContainsKey(locationId))
            {
                var value = GetFirstCustomInfoIntegerValueFor(locationId, CustomInfo.KnownTypes.DeliveryCounter);
                deliveryCounterMap.Add(locationId, value);
            }

            return deliveryCounterMap[locationId];
        }

        /// <summary>
        /// Returns the Value of the first matching custom info, or defaultValue when there is none
        /// or its Value is null.
        /// </summary>
        private string GetFirstCustomInfoStringValueFor(int itemId, int typeId, string defaultValue = null)
        {
            return GetFirstCustomInfoFor(itemId, typeId)?.Value ?? defaultValue;
        }

        private int? GetFirstCustomInfoIntegerValueFor(int itemId, int typeId, int? defaultValue = null)
        {
            return GetFirstCustomInfoFor(itemId, typeId)?.IntegerValue ?? defaultValue;
        }

        /// <summary>
        /// Takes the first record the repository returns for the item and type, or null when there
        /// is none.
        /// </summary>
        private CustomInfo GetFirstCustomInfoFor(int itemId, int typeId, string defaultValue = null)
        {
            return customInfoRepository.GetByItemIdAndTypeId(itemId, typeId).FirstOrDefault();
        }

        /// <summary>
        /// The order's holder name wins; otherwise the action holder's MId, or an empty string when
        /// no holder is set.
        /// </summary>
        private string GetHolderName(Order order, DeliveryAction action)
        {
            var holderName = action.Holder != null ? action.Holder.MId : string.Empty;
            return order.HolderName.HasValue() ? order.HolderName : holderName;
        }

        private string GetPlannedDeliveryDate(Order order, string formatString)
        {
            // DateTime.MinValue means no planned date and prints empty; otherwise the tag's format
            // is used, or "d" when it has none.
            return order.PlannedDeliveryDate == DateTime.MinValue
                ? string.Empty
                : order.PlannedDeliveryDate.ToString(
                    string.IsNullOrEmpty(formatString) ? "d" : formatString);
        }

        /// <summary>
        /// Totals over the selected order line items, each formatted with the first non-empty line
        /// currency. Lines without a subtotal add nothing to it, and tax is summed over every line.
        /// Subtotals 10 and none with taxes 0.8 and 0.2 give sub 10, tax 1, grand 11.
        /// </summary>
        private bool TryGetTotals(BaseDeliveryAction action, out (string SubTotal, string TaxTotal, string GrandTotal) totals)
        {
            if (action is DeliveryAction deliveryAction)
            {
                var selectedLineItems = deliveryAction.GetSelectedOrderLineItems().ToList();

                var currencyIsoSymbol = selectedLineItems
                    .Where(l => l.Currency.HasValue())
                    .Select(l => l.Currency)
                    .FirstOrDefault();

                var subTotal = selectedLineItems.Where(l => l.LineItemSubTotal.HasValue).Sum(l => l.LineItemSubTotal.Value);
                var taxTotal = selectedLineItems.Sum(l => l.TaxTotal);
                // The grand total is computed from the unformatted sums before any formatting, so
                // rounding in the formatted parts does not affect it.
                var grandTotal = CurrencyTools.FormatPriceWithCurrency(subTotal + taxTotal, currencyIsoSymbol);

                var formattedTaxTotal = CurrencyTools.FormatPriceWithCurrency(taxTotal, currencyIsoSymbol);
                var formattedSubTotal = CurrencyTools.FormatPriceWithCurrency(subTotal, currencyIsoSymbol);

                totals = (formattedSubTotal, formattedTaxTotal, grandTotal);
                return true;
            }

            totals = (string.Empty, string.Empty, string.Empty);
            return false;
        }

        /// <summary>
        /// Returns false with a null rate for non-delivery actions, for deliveries with no selected
        /// lines, and when no selected line has a tax rate.
        /// </summary>
        private bool GetTaxRate(BaseDeliveryAction action, out decimal? taxRate)
        {
            if (action is DeliveryAction deliveryAction)
            {
                var selectedLineItems = deliveryAction.GetSelectedOrderLineItems().ToList();

                if (selectedLineItems.All(li => li.TaxRate.DoesNotHaveValue()))
                {
                    taxRate = null;
                    return false;
                }

                // Max over nullable decimals ignores nulls, so rates 0.05, none and 0.07 give
                // 0.07.
                taxRate = selectedLineItems.Max(li => li.TaxRate);
                return true;
            }

            taxRate = null;
            return false;
        }

        /// <summary>
        /// Collects the lots of one delivery line: not-scanned or hard-good lots with their
        /// quantities, plus scanned asset lots counted per lot. They are sorted as text and printed
        /// after a localized label, as in "label: L1(2), L2(3)".
        /// </summary>
        private string GetLineItemLots(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (action is DeliveryAction deliveryAction)
            {
                var lots = new List<string>();
                if (lineItem.HasShips)
                {
                    var productCodeId = lineItem.IsHardGoodsLineItem
                        ? lineItem.HardGoodProductCode.Id
                        : lineItem.ProductCode?.Id;
                    // A line without a product code id, or without stored lot data, starts with an
                    // empty list instead of null.
                    lots = productCodeId.HasValue
                        ? GetNsOrHardGoodLots(
                            action,
                            productCodeId.Value,
                            lineItem.OrderItemOwnerFlag?.Id,
                            lineItem.LineNumber,
                            lineItem.IsHardGoodsLineItem) ?? new List<string>()
                        : new List<string>();
                }

                var assetsForLineItem = GetAssetsForLineItem(deliveryAction, lineItem)
                    .Where(ast => ast.IsShip && ast.HasLotNumber)
                    .ToList();

                if (assetsForLineItem.Any())
                {
                    var lotNumberedAssets = new List<LotNumberedAsset>();
                    assetsForLineItem.Each(a => lotNumberedAssets.Add(new LotNumberedAsset(a.AssetId, a.LotNumber)));
                    // Scanned asset lots count one per asset, so three assets in lot L2 become
                    // "L2(3)".
                    var productAssetLots = lotNumberedAssets
                        .GroupBy(ast => ast.LotNumber)
                        .Select(grp => "{0}({1})".FormatUsing(grp.Key, grp.Count()))
                        .ToList();
                    if (productAssetLots.Any())
                    {
                        lots = lots.Concat(productAssetLots).ToList();
                    }
                }

                if (lots.None())
                {
                    return string.Empty;
                }

                // The entries are sorted by their full text, so "L10(1)" sorts before "L2(3)".
                var result = string.Join(
                    ", ",
                    lots.OrderBy(l => l).ToArray());
                return "{0}: {1}".FormatUsing(LocalizableStrings.LotQuantityPrint, result);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only asset line items of a delivery are considered. Shipped and returned assets with an
        /// expiration date are matched by product code and line number, their dates are formatted
        /// with the device's date format ("d" when unset), and duplicates are removed.
        /// </summary>
        private string GetLineItemExpirationDates(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (action is DeliveryAction deliveryAction && lineItem.IsAssetLineItem)
            {
                var dateFormat = deviceConfig.DeliveryReceiptExpirationDateFormat.ValueOr("d");
                var expDates = 
                    deliveryAction.Assets
                          .Where(a =>
                              a.ExpDate.HasValue &&
                              a.ProductCode?.Id == lineItem.ProductCode.Id &&
                              a.LineNumber == lineItem.LineNumber)
                          .Select(a => a.ExpDate.Value.ToString(dateFormat))
                          .Distinct()
                          .ToList();

                if (expDates.None())
                {
                    return string.Empty;
                }

                // Sorting is on the formatted strings, so the order follows the text of the chosen
                // date format rather than the dates themselves.
                var result = string.Join(", ", expDates.OrderBy(l => l).ToArray());
                return "{0}: {1}".FormatUsing(LocalizableStrings.ExpirationAbbreviation, result);
            }

            return string.Empty;
        }

        private string GetLineItemSubTotal(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (action is DeliveryAction deliveryAction)
            {
                // Prices print only when the order requires pricing; a missing order counts as not
                // requiring it.
                if (deliveryAction.Order?.IsPricingRequired != true)
                    return string.Empty;

                return lineItem.LineItemSubTotalDisplay;
            }

            return string.Empty;
        }

        private string GetLineItemUnitPrice(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (action is DeliveryAction deliveryAction)
            {
                if (deliveryAction.Order?.IsPricingRequired != true)
                    return string.Empty;

                return lineItem.UnitPriceDisplay;
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds up the shipped volume of one asset line, converts each measurement to the unit of
        /// the first one, and prints "value code". Non-delivery actions, non-asset lines and lines
        /// with no measurements print empty.
        /// </summary>
        private string GetLineItemVolume(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (action is DeliveryAction deliveryAction && lineItem.IsAssetLineItem)
            {
                bool isNsAssetEntry(AssetEntryBase a) =>
                    a is NotScannedAssetEntry && a.ProductCode?.Id == lineItem.ProductCode.Id && a.LineNumber == lineItem.LineNumber && a.IsShip;

                IEnumerable<Measurement> measurements;

                // Volumes captured for not-scanned entries are keyed by product code id and line
                // number, and only positive measurements count. The pattern "is var" only binds
                // the dictionary to a name and always succeeds.
                if (lineItem.ProductCode?.Id > 0 &&
                    deliveryAction.NotScannedVolumes
                        is var idVolumes &&
                    idVolumes.ContainsKey((lineItem.ProductCode.Id, lineItem.LineNumber)))
                {
                    measurements = idVolumes[(lineItem.ProductCode.Id, lineItem.LineNumber)]
                        .Where(l => l.Measurement?.Value > 0)
                        .Select(l => l.Measurement);
                }
                else
                {
                    // Without captured volumes, shipped not-scanned entries fall back to the
                    // product's fixed default volume, repeated once per unit of their display
                    // quantity.
                    measurements = lineItem.ProductCode?.FixedDefaultVolume > 0 && lineItem.Assets.Any(isNsAssetEntry)
                        ? GetNsProductCodeMeasurement(lineItem)
                        : Enumerable.Empty<Measurement>();
                }

                // A scanned asset of this line counts when it has a positive measured volume, or
                // when it is shipped, its measured volume is not positive and the product has a
                // fixed default volume. A null Volume fails the second test, because a comparison
                // with null is false.
                bool isAssetEntryWithVolume(AssetEntry a) =>
                    a.ProductCode?.Id == lineItem.ProductCode?.Id && a.LineNumber == lineItem.LineNumber &&
                    (a.Volume?.Value > 0 || (a.IsShip && a.Volume?.Value <= 0 && a.ProductCode?.FixedDefaultVolume > 0));

                Measurement getMeasurementForAssetEntry(AssetEntry A) =>
                    A.Volume?.Value > 0 ? A.Volume : GetProductCodeMeasurement(A.ProductCode);

                var assetEntryMeasurements =
                    deliveryAction.Assets
                    .Where(isAssetEntryWithVolume)
                    .Select(getMeasurementForAssetEntry);

                // The sequence is lazy and is enumerated again by None, FirstOrDefault and Sum, so
                // its lookups run each time.
                var volumeMeasurements = measurements.Concat(assetEntryMeasurements);

                if (volumeMeasurements.None())
                {
                    return string.Empty;
                }

                var uom = volumeMeasurements.FirstOrDefault()?.UnitOfMeasure;

                // Values already in the target unit (matched by unit id) are used as they are, and
                // others go through the converter service. For example, 10 L and 5 L from default
                // volumes plus a scanned 5 L asset give "20 L".
                decimal GetValueInTheSpecifiedUOM(Measurement v)
                {
                    if (v == null)
                        return 0m;
                    if (v.UnitOfMeasure?.Id == uom?.Id)
                    {
                        return v.Value;
                    }
                    return unitOfMeasureConverterService.ConvertMeasurementToDifferentUnitOfMeasure(v, uom).Value;
                }

                var volume = volumeMeasurements.Sum(GetValueInTheSpecifiedUOM);

                return $"{volume.Normalize()} {uom?.Code}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Repeats the product code's default measurement once per unit of shipped not-scanned
        /// display quantity for this line, so two entries of quantity 2 and 1 yield three copies.
        /// </summary>
        private IEnumerable<Measurement> GetNsProductCodeMeasurement(OrderLineItem lineItem)
        {
            return Enumerable.Repeat(
                GetProductCodeMeasurement(lineItem.ProductCode),
                lineItem.Assets.Where(
                    a => a is NotScannedAssetEntry &&
                         a.ProductCode?.Id == lineItem.ProductCode.Id &&
                         a.LineNumber == lineItem.LineNumber &&
                         a.IsShip)
                .Sum(a => a.DisplayQuantity));
        }

        /// <summary>
        /// Builds a measurement from the product's fixed default volume. The secondary unit is used
        /// when the device supports it and the product has a positive secondary unit id; otherwise
        /// the primary unit, with 0 when that id is null.
        /// </summary>
        private Measurement GetProductCodeMeasurement(ProductCode productCode)
        {
            return new Measurement
            {
                Value = productCode.FixedDefaultVolume,
                UnitOfMeasure = IoC.Resolve<UnitOfMeasureRepository>().Get(
                    deviceConfig.IsSecondaryUOMSupported && productCode.SecondaryUnitOfMeasureId > 0
                        ? (productCode.SecondaryUnitOfMeasureId ?? 0)
                        : (productCode.UnitOfMeasureId ?? 0)),
            };
        }

        /// <summary>
        /// Hard-good lines print their unit of measure; every other line prints empty.
        /// </summary>
        private string GetHardGoodUnitOfMeasure(OrderLineItem lineItem)
        {
            if (lineItem.IsHardGoodsLineItem)
            {
                return lineItem.HardGoodUnitOfMeasure;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the core product code description of the composite product code, and falls back to
        /// the line's description or the localized "no description" text.
        /// </summary>
        private static string GetCoreCompositeProductCodeDescriptionFor(OrderLineItem lineItem)
        {
            var fallbackValue = lineItem.GetDescription().ValueOr(LocalizableStrings.NoDescriptionAvailable);
            return (lineItem?.CompositeProductCode?.CoreProductCodeDescription).ValueOr(fallbackValue);
        }

        /// <summary>
        /// Uses the core product code name of the composite product code, and falls back to the
        /// line's own code.
        /// </summary>
        private static string GetCoreCompositeProductCodeNameFor(OrderLineItem lineItem)
        {
            var fallbackValue = lineItem.GetCode();
            return (lineItem?.CompositeProductCode?.CoreProductCodeName).ValueOr(fallbackValue);
        }

        private static string GetTotalVolumeDeliveredForCompositeProductCode(OrderLineItem lineItem)
        {
            if (lineItem.CompositeProductCode == null)
            {
                return string.Empty;
            }

            // A capacity of 1.5 with 4 shipped gives 6, printed as "6.000" with three decimals in
            // the current culture.
            var totalVolumeDelivered = lineItem.CompositeProductCode.Capacity * lineItem.ActualShipQuantityTotal;
            return $"{totalVolumeDelivered:F3}";
        }

        /// <summary>
        /// Chooses the stored not-scanned or hard-good lot data for the line and lets
        /// GetLotNumbersWithQuantity match the product, owner flag and line number.
        /// </summary>
        private List<string> GetNsOrHardGoodLots(BaseDeliveryAction action, int productCodeId, int? ownershipFlagId, decimal lineNumber, bool isHardGoodsLineItem)
        {
            if (!isHardGoodsLineItem)
            {
                return GetLotNumbersWithQuantity(
                    productCodeId,
                    ownershipFlagId,
                    lineNumber,
                    ActionDataType.DeliveryNsLotNumbersWithQuantity,
                    action);
            }
            return GetLotNumbersWithQuantity(
                productCodeId,
                ownershipFlagId,
                lineNumber,
                ActionDataType.DeliveryHardGoodLotNumbersWithQuantity,
                action,
                true);
        }

        private List<string> GetLotNumbersWithQuantity(
            int productCodeId, 
            int? ownershipFlagId, 
            decimal lineNumber, 
            ActionDataType.ActionDataIndex<List<OrderLineItem>> actionDataType, 
            BaseDeliveryAction action,
            bool isHardGood = false)
        {
            var deliveryLotLines = action.GetActionData<List<OrderLineItem>>(actionDataType);
            // Null, not an empty list, when the action has no lot data; callers check for null or
            // replace it with an empty list.
            if (deliveryLotLines.None())
            {
                return null;
            }

            // Hard-good lot lines are matched on HardGoodProductCode and not-scanned lines on
            // ProductCode, so each kind of line must carry the matching product code.
            Func<OrderLineItem, bool> condition = isHardGood
                ? (oli) => oli.HardGoodProductCode.Id == productCodeId
                : (oli) => oli.ProductCode.Id == productCodeId;
                
            // Only the first lot line with the same owner flag (null matches null) and line number
            // is used.
            var dlOrderLineItem = deliveryLotLines.Where(condition)
                .FirstOrDefault(
                    p => p.OrderItemOwnerFlag?.Id == ownershipFlagId &&
                         p.LineNumber == lineNumber);

            // Null when no lot line matches; otherwise lots with positive quantity as
            // "LOT(quantity)", for example "L1(3)".
            return dlOrderLineItem == null
                ? null
                : dlOrderLineItem.LotNumbers
                    .Where(ns => ns.Quantity > 0)
                    .Select(ns => "{0}({1})".FormatUsing(ns.LotNumber, ns.Quantity.Normalize()))
                    .ToList();
        }

        /// <summary>
        /// Returns the scanned assets of an asset line, matched by product code and line number.
        /// Owner flags must also match only when the device requires owner flags on line items, and
        /// non-asset lines or a null line yield an empty result.
        /// </summary>
        private IEnumerable<AssetEntry> GetAssetsForLineItem(BaseDeliveryAction action, OrderLineItem lineItem)
        {
            if (lineItem == null || lineItem.IsAssetLineItem == false)
                return Array.Empty<AssetEntry>();

            return action.Assets.Where(a =>
                a.ProductCode?.Id == lineItem.ProductCode?.Id
                && (deviceConfig.IsOwnerFlagRequiredForLineItems == false
                    || a.OrderItemOwnerFlagId == lineItem.OrderItemOwnerFlag?.Id)
                && a.LineNumber == lineItem.LineNumber);
        }

        /// <summary>
        /// Groups shipped asset lots, which carry their display name as barcode, with not-scanned
        /// lot quantities, which carry no barcode. Lot L1 with assets A and B and a not-scanned
        /// quantity 3 prints "L1(A,B, label(3))", where label is the localized "no barcode" text.
        /// </summary>
        private string GetRecordLotsAllWithAssets(BaseDeliveryAction action)
        {
            var lotAndAssetBarcodeStrings = Enumerable.Empty<string>();
            var lotNumberBarcodes = new List<LotNumberBarcode>();

            var assetLots = action.Assets
                .Where(ast => ast.IsShip && ast.LotNumber.HasValue())
                .Select(ast => new LotNumberBarcode { LotNumber = ast.LotNumber, Barcode = ast.ItemDisplayName });
            lotNumberBarcodes.AddRange(assetLots);
            // Only the not-scanned lot data is read here; hard-good lot data is not part of this
            // tag.
            var hardGoodAndNsLots = GetNsOrHardGoodLotQuantities(action, ActionDataType.DeliveryNsLotNumbersWithQuantity)
                .Select(ast => new LotNumberBarcode { LotNumber = ast.LotNumber, Quantity = ast.Quantity });
            lotNumberBarcodes.AddRange(hardGoodAndNsLots);
            lotAndAssetBarcodeStrings = lotNumberBarcodes
                .GroupBy(lt => lt.LotNumber)
                .Select(gr => new
                {
                    LotNumber = gr.Key,
                    Barcodes = gr.Select(a => a.Barcode),
                    Quantity = gr.Sum(ns => ns.Quantity)
                })
                .Select(gr =>
                {
                    var displayBarcodes = new List<string>();
                    if (gr.Barcodes.Any(b => b != null))
                    {
                        displayBarcodes.Add(string.Join(",", gr.Barcodes.Where(b => b != null)));
                    }

                    // Only a positive not-scanned total adds the "no barcode" quantity part, so a
                    // lot made of scanned assets alone shows just its barcodes.
                    if (gr.Quantity != null && gr.Quantity > 0)
                    {
                        displayBarcodes.Add("{0}({1})".FormatUsing(LocalizableStrings.NoBarcode, string.Join(",", new[] { gr.Quantity.Value.Normalize() })));
                    }

                    return "{0}({1})".FormatUsing(gr.LotNumber, string.Join(", ", displayBarcodes));
                });
            return string.Join(", ", lotAndAssetBarcodeStrings.ToArray());
        }

        /// <summary>
        /// Returns the comments of the first selected line item from the unsorted asset-only list
        /// that has this product code, non-empty comments and passes the predicate. Non-delivery
        /// actions, and no match, give an empty string.
        /// </summary>
        private static string GetFirstLineItemCommentsFor(
            int productCodeId, BaseDeliveryAction action, Func<OrderLineItem, bool> predicate)
        {
            if (!(action is DeliveryAction deliveryAction))
                return string.Empty;

            var comments = deliveryAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode)
                .FirstOrDefault(oi =>
                    (oi.ProductCode != null && oi.ProductCode?.Id == productCodeId) &&
                    oi.Comments.HasValue() &&
                    predicate(oi));

            return comments == null ? string.Empty : comments.Comments;
        }

        /// <summary>
        /// An empty string for non-delivery actions, for a missing order and for an empty carrier
        /// name.
        /// </summary>
        private static string GetCarrierName(BaseDeliveryAction action)
        {
            if (!(action is DeliveryAction deliveryAction))
                return string.Empty;

            return string.IsNullOrEmpty(deliveryAction.Order?.CarrierName)
                ? string.Empty
                : deliveryAction.Order.CarrierName;
        }

        private static string GetCarrierTaxId(BaseDeliveryAction action)
        {
            if (!(action is DeliveryAction deliveryAction))
                return string.Empty;

            return string.IsNullOrEmpty(deliveryAction.Order?.CarrierTaxId)
                ? string.Empty
                : deliveryAction.Order.CarrierTaxId;
        }

        /// <summary>
        /// Adds item quantities in one direction. Scanned assets contribute the quantity including
        /// their packed contents, and not-scanned entries their quantity. For deliveries, hard-good
        /// quantities and one per service item are added as well.
        /// </summary>
        private static string GetTotalQuantityIncludingPackedAssets(BaseAction action, bool isShip)
        {
            var total = action.Assets.Where(ae => ae.IsShip == isShip)
                .Sum(ae => ae.QuantityIncludingPackedAssets);

            total += action.NotScannedAssets.Where(nsa => nsa.IsShip == isShip)
                .Sum(nsa => nsa.Quantity);

            // Hard goods and service items are added only to the delivered total, so returned
            // totals include assets and not-scanned entries only.
            if (isShip)
            {
                total += action.HardGoods.Sum(hg => hg.Quantity);
                total += action.ServiceItems.Count();
            }

            return total.Normalize();
        }

        /// <summary>
        /// Pairs an asset id with its lot number for GetLineItemLots, which groups these pairs by
        /// LotNumber to count assets per lot.
        /// </summary>
        private class LotNumberedAsset
        {
            public int? AssetId { get; }
            public string LotNumber { get; }

            public LotNumberedAsset(int? assetId, string lotNumber)
            {
                AssetId = assetId;
                LotNumber = lotNumber;
            }
        }
    }
}
