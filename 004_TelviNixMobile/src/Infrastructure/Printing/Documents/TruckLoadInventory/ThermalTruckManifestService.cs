/*
 * Fills the thermal truck manifest template with values for a truck load inventory action. The
 * print service picks the template named in the device config. The HTML populator expands the
 * line-item block for each print item. The tag retriever turns each template tag into text. It
 * reads header-level tags from the authentication session, the working location and sums over all
 * print items. It reads line-level tags from a single line item. Session, location, address and
 * default weight unit are read once in the retriever's constructor and reused for every tag.
 */
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory
{
    public class ThermalTruckManifestService : BaseThermalDocumentService<TruckLoadInventoryAction>
    {
        /// <summary>
        /// Read once from the config manager in the constructor and kept, so a later change to
        /// Current is not seen by this instance.
        /// </summary>
        private readonly DeviceConfig deviceConfig;
        private readonly TruckManifestTemplateDocumentFactory templateDocumentFactory;

        public ThermalTruckManifestService(TruckManifestTemplateDocumentFactory templateDocumentFactory,
            IDeviceConfigManager deviceConfigManager, TruckManifestTemplateDocumentPopulator populator)
            : base(populator)
        {
            this.templateDocumentFactory = templateDocumentFactory;
            deviceConfig = deviceConfigManager.Current;
        }

        /// <summary>
        /// The action is not used here: the template depends only on the device config.
        /// </summary>
        protected override TemplateDocument CreateTemplateDocument(TruckLoadInventoryAction action)
        {
            // The template document comes from the factory, keyed by the device's configured
            // thermal truck manifest template.
            return templateDocumentFactory.CreateTemplateDocument(deviceConfig.ThermalTruckManifestTemplate);
        }
    }

    public class TruckManifestHtmlTemplatePopulator : BaseHtmlTemplatePopulator<TruckLoadInventoryAction>
    {
        /// <summary>
        /// Kept so the line-item block can be expanded from this action's print items.
        /// </summary>
        private readonly TruckLoadInventoryAction truckLoadInventoryAction;

        public TruckManifestHtmlTemplatePopulator(string template, TruckLoadInventoryAction action,
            TruckManifestTagValueRetriever tagValueRetriever)
            : base(template, new TruckManifestTemplateTagContextRepository(), tagValueRetriever, action)
        {
            truckLoadInventoryAction = action;
        }

        #region Helper Functions
        /// <summary>
        /// Only the TruckInventoryLineItems tag is expanded here. Any other tag leaves the output
        /// empty and returns false. A null action or null item collection passes a null list on to
        /// the base helper.
        /// </summary>
        protected override bool TryPopulateWithContext(Dictionary<HtmlTemplateTag, List<string>> tagMapping,
            ITemplateTag templateTag, string itemTemplate, out string populatedItemTemplateInternal)
        {
            populatedItemTemplateInternal = string.Empty;
            var populated = false;
            if (templateTag.TagType == TemplateTagTypes.TruckInventoryLineItems)
            {
                populated = TryPopulateWithContextInternal(tagMapping,
                    truckLoadInventoryAction?.PrintItemsForTemplate?.ToList(), itemTemplate, out populatedItemTemplateInternal);
            }

            return populated;
        }
        #endregion
    }

    public class TruckManifestTagValueRetriever : ITagValueRetriever<TruckLoadInventoryAction>
    {
        /// <summary>
        /// Consulted before this class's own switch, so any tag it resolves takes priority over the
        /// cases below.
        /// </summary>
        private readonly CommonTagValueSource<TruckLoadInventoryAction> commonTagValueSource;
        private readonly AuthenticationSession authenticationSession;
        private readonly Location currentWorkingLocation;
        private readonly UnitOfMeasure defaultWeightUom;
        private readonly Address workingLocationAddress;

        /// <summary>
        /// Looks everything up once here rather than per tag. A session with no default location
        /// leaves the location, and so the address, null. A location with no AddressId leaves only
        /// the address null.
        /// </summary>
        public TruckManifestTagValueRetriever(CommonTagValueSource<TruckLoadInventoryAction> commonTagValueSource, IPreferencesManager preferencesManager, ILocationRepository locationRepository)
        {
            this.commonTagValueSource = commonTagValueSource;
            authenticationSession = preferencesManager.AuthenticationSession;
            // The unit repository and address repository are resolved from the container, not
            // injected like the location repository.
            var uomRepository = IoC.Resolve<IUnitOfMeasureRepository>();
            // Its Code is appended to every weight string this class prints.
            defaultWeightUom = uomRepository.GetDefaultUnitOfMeasure(UnitOfMeasureTypeIds.Weight);
            currentWorkingLocation = authenticationSession.DefaultLocationTId is not null ?
                locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId) : null;
            if (currentWorkingLocation?.AddressId is not null)
            {
                var addressRepository = IoC.Resolve<AddressRepository>();
                workingLocationAddress = addressRepository.Get(currentWorkingLocation.AddressId.Value);
            }
        }

        #region ITagValueRetriever Implementation

        /// <summary>
        /// Routes by context. A null tag gives empty text. A TruckLoadInventoryLineItem context
        /// goes to the line-level lookup. A null context or any other context type falls back to
        /// the header-level lookup for the whole action.
        /// </summary>
        public string GetTagValue<T>(ITemplateTag templateTag, TruckLoadInventoryAction action, T context)
        {
            if (templateTag == null)
            {
                return string.Empty;
            }

            if (context == null)
            {
                return GetTagValue(templateTag, action);
            }
            if (context is TruckLoadInventoryLineItem lineItem)
            {
                return GetTruckInventoryLineItemTagValue(templateTag, action, lineItem);
            }
            return GetTagValue(templateTag, action);
        }

        /// <summary>
        /// Header-level values for the whole manifest. Weight totals are rounded to two places and
        /// formatted with "F2", which follows the current culture's decimal separator, then the
        /// default unit code is appended. Cylinder counts are formatted with the invariant culture.
        /// </summary>
        public string GetTagValue(ITemplateTag templateTag, TruckLoadInventoryAction action)
        {
            if (templateTag == null || action == null) return string.Empty;

            if (commonTagValueSource.TryGetTagValue(templateTag, action, out var returnValue))
                return returnValue;

            switch (templateTag.TagType)
            {
                case TemplateTagTypes.AllItemsFullProductCodeFullWeightTotal:
                    // Each item uses its product-code full weight when positive, else its generic
                    // all-items full weight. Example: item A with 0 and 20, item B with 30 and 25,
                    // gives 20 + 30 = "50.00" plus the unit code.
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.AllItemsFullProductCodeFullWeight > 0 ? li.AllItemsFullProductCodeFullWeight : li.AllItemsFullWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsFullProductCodeEmptyWeightTotal:
                    // Same per-item choice as the full-weight total, applied to empty weights.
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.AllItemsFullProductCodeEmptyWeight > 0 ? li.AllItemsFullProductCodeEmptyWeight : li.AllItemsEmptyWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsFullWeightTotal:
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.AllItemsFullWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsEmptyWeightTotal:
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.AllItemsEmptyWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.BranchLocationMId:
                case TemplateTagTypes.DepartingLocation:
                case TemplateTagTypes.LocationName:
                    // Three tag types share the working location's MId; if no default location
                    // was found, this prints empty.
                    return currentWorkingLocation?.MId ?? string.Empty;
                case TemplateTagTypes.Driver:
                case TemplateTagTypes.DriverName:
                    return authenticationSession.UserDisplayName;
                case TemplateTagTypes.DriverNumber:
                    return authenticationSession.AccountingUserId;
                case TemplateTagTypes.ManifestId:
                    // Inventory location MId followed by the UTC time to the second (14 digits).
                    // It is computed on each call, so the value depends on when the tag is
                    // rendered.
                    return $"{authenticationSession.InventoryLocation.MId}{DateTime.UtcNow:yyyyMMddHHmmss}";
                case TemplateTagTypes.Truck:
                case TemplateTagTypes.TruckNumber:
                case TemplateTagTypes.VehicleNumber:
                    // The truck is identified by the session's inventory location, not by the
                    // working location used for the branch tags.
                    return $"{authenticationSession.InventoryLocation.MId}";
                case TemplateTagTypes.TruckId:
                    return $"{authenticationSession.InventoryLocation.TId}";
                case TemplateTagTypes.FullName:
                    return $"{authenticationSession.FirstName} {authenticationSession.LastName}";
                case TemplateTagTypes.TripNumber:
                case TemplateTagTypes.Route:
                    // Taken from the first print item only. Null when there are no items.
                    return action.PrintItemsForTemplate.FirstOrDefault()?.TripNumber;
                case TemplateTagTypes.FullProductCodeWeightTotal:
                    // Unlike the line-level case of the same tag, this sums product-code weights
                    // with no fallback to the generic weights.
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.FullProductCodeEmptyWeight + li.FullProductCodeFullWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.EmptyCylinders:
                    // The sum is truncated to an int, so 1.5 + 1.0 prints "2".
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.EmptyCylinderQuantity)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.FullCylinders:
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.FullCylinderQuantity)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.CylinderTotal:
                    // Full plus empty, summed across all items before truncation.
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.FullCylinderQuantity + li.EmptyCylinderQuantity)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.FullWeightTotal:
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.FullWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.EmptyWeightTotal:
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.EmptyWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.WeightTotal:
                    return Math.Round(action.PrintItemsForTemplate.Sum(li => li.EmptyWeight + li.FullWeight), 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.SignatureImage:
                    // Without captured signature content, the constant placeholder image is
                    // printed instead.
                    return action.SignatureData?.HasContent == true
                        ? Convert.ToBase64String(action.SignatureData.Bytes)
                        : PrintConstants.EmptySignatureBase64;
                case TemplateTagTypes.DepartingLocationAddress:
                    if (workingLocationAddress is null) return string.Empty;

                    // Each address line is placed on its own line of output.
                    return string.Join(Environment.NewLine, workingLocationAddress.DisplayAddressForDeliveryReceipts);
                case TemplateTagTypes.Signature:
                    // Side effect: hands the signature bytes to the tag object itself. The code
                    // then breaks out and returns the tag's own TextToPrint.
                    if (templateTag is SignatureTemplateTag signatureTag && action.SignatureData?.HasContent == true)
                    {
                        signatureTag.ImageBytes = action.SignatureData.Bytes;
                    }
                    break;
            }

            // Any tag not matched above prints its own TextToPrint.
            return templateTag.TextToPrint;
        }

        #endregion
        /// <summary>
        /// Line-level values for one manifest row. Product-code variants prefer the product-code
        /// field and fall back to the generic field when it is zero or, through ValueOr, otherwise
        /// absent.
        /// </summary>
        private string GetTruckInventoryLineItemTagValue(ITemplateTag templateTag, TruckLoadInventoryAction action, TruckLoadInventoryLineItem lineItem)
        {
            if (templateTag == null || action == null) return string.Empty;
            // Each quantity is truncated before adding, so 2.7 empty and 3.9 full give 2 + 3 = 5.
            // The reportable-quantity checks below use this value too.
            var lineItemQuantity = (int)lineItem.EmptyCylinderQuantity + (int)lineItem.FullCylinderQuantity;
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.FullWeight:
                    return Math.Round(lineItem.FullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.EmptyWeight:
                    return Math.Round(lineItem.EmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.TotalWeight:
                    return Math.Round(lineItem.FullWeight + lineItem.EmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.FullProductCodeWeightTotal:
                    // Uses the product-code pair if either weight is positive, otherwise the
                    // generic full plus empty weights.
                    return lineItem.FullProductCodeFullWeight > 0 || lineItem.FullProductCodeEmptyWeight > 0 ?
                        Math.Round(lineItem.FullProductCodeFullWeight + lineItem.FullProductCodeEmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code :
                        Math.Round(lineItem.FullWeight + lineItem.EmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;

                case TemplateTagTypes.FullProductCodeFullWeight:
                    return lineItem.FullProductCodeFullWeight > 0 ?
                        Math.Round(lineItem.FullProductCodeFullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code :
                        Math.Round(lineItem.FullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.FullProductCodeEmptyWeight:
                    return lineItem.FullProductCodeEmptyWeight > 0 ?
                        Math.Round(lineItem.FullProductCodeEmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code :
                        Math.Round(lineItem.EmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;

                case TemplateTagTypes.EmptyCylinders:
                    return ((int)lineItem.EmptyCylinderQuantity).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.ErGuideNumber:
                    return lineItem.ErGuideNumber;
                case TemplateTagTypes.FullProductCodeErGuideNumber:
                    return lineItem.FullProductCodeErGuideNumber.ValueOr(lineItem.ErGuideNumber);
                case TemplateTagTypes.FullCylinders:
                    return ((int)lineItem.FullCylinderQuantity).ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.ItemQuantity:
                    return lineItemQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.Package:
                    return lineItem.Package;
                case TemplateTagTypes.FullProductCodePackage:
                    return lineItem.FullProductCodePackage.ValueOr(lineItem.Package);
                case TemplateTagTypes.PackingGroup:
                    return lineItem.PackingGroup;
                case TemplateTagTypes.FullProductCodePackingGroup:
                    return lineItem.FullProductCodePackingGroup.ValueOr(lineItem.PackingGroup);
                case TemplateTagTypes.ProductCode:
                    return lineItem.ProductCodeName;
                case TemplateTagTypes.FullProductCode:
                    return lineItem.FullProductCodeName.ValueOr(lineItem.ProductCodeName);
                case TemplateTagTypes.FullProductCodeProperShippingName:
                case TemplateTagTypes.ProperShippingName:
                    // Both tags share one value. When ProperShippingName has no value, CatGrpType
                    // is printed instead.
                    return lineItem.ProperShippingName.HasValue() ? lineItem.ProperShippingName : lineItem.CatGrpType;
                case TemplateTagTypes.ReportableQuantity:
                    // Prints "RQ" when the threshold is reached by the row's cylinder count.
                    // Example: threshold "10" with 6 full and 4 empty gives 10 <= 10, so "RQ".
                    // With 9 cylinders, or an unparsable threshold, or zero cylinders, the result
                    // is empty.
                    if (lineItemQuantity > 0 && lineItem.ReportableQuantity.HasValue() && decimal.TryParse(lineItem.ReportableQuantity, out var reportableQuantity))
                    {
                        return reportableQuantity <= lineItemQuantity ? "RQ" : string.Empty;
                    }
                    return string.Empty;
                case TemplateTagTypes.FullProductCodeReportableQuantity:
                    if (lineItemQuantity > 0)
                    {
                        // The product-code threshold wins when present and parsable. The generic
                        // threshold is tried only when it is missing or fails to parse.
                        if (lineItem.FullProductCodeReportableQuantity.HasValue() && decimal.TryParse(lineItem.FullProductCodeReportableQuantity, out var fullProductReportableQuantity))
                        {
                            return fullProductReportableQuantity <= lineItemQuantity ? "RQ" : string.Empty;
                        }
                        if (lineItem.ReportableQuantity.HasValue() && decimal.TryParse(lineItem.ReportableQuantity, out var reportableQuantityFallback))
                        {
                            return reportableQuantityFallback <= lineItemQuantity ? "RQ" : string.Empty;
                        }
                    }
                    return string.Empty;
                case TemplateTagTypes.SpecialPermitNumber:
                    return lineItem.SpecialPermitNumber;
                case TemplateTagTypes.FullProductCodeSpecialPermitNumber:
                    return lineItem.FullProductCodeSpecialPermitNumber.ValueOr(lineItem.SpecialPermitNumber);
                case TemplateTagTypes.HazardClass:
                case TemplateTagTypes.UNHazardClass:
                case TemplateTagTypes.FullProductCodeHazardClass:
                case TemplateTagTypes.FullProductCodeUNHazardClass:
                    // All four hazard-class tags print the same UNHazardIdentifier; there is no
                    // product-code variant.
                    return lineItem.UNHazardIdentifier;
                case TemplateTagTypes.UNNumber:
                case TemplateTagTypes.FullProductCodeUNNumber:
                    // Both tags print the generic UNNumber.
                    return lineItem.UNNumber;
                case TemplateTagTypes.QuantityOnTruck:
                    return lineItem.QuantityOnTruck.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case TemplateTagTypes.PackQuantity:
                    {
                        // A blank pack quantity or "0" prints as one pack.
                        return NormalizePackQuantity(lineItem.ProductCodePackQuantities);
                    }
                case TemplateTagTypes.AllItemsFullWeight:
                    return Math.Round(lineItem.AllItemsFullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsEmptyWeight:
                    return Math.Round(lineItem.AllItemsEmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsFullProductCodeFullWeight:
                    // Falls back to the generic all-items full weight when the product-code value
                    // is not positive.
                    return lineItem.AllItemsFullProductCodeFullWeight > 0
                        ? Math.Round(lineItem.AllItemsFullProductCodeFullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code
                        : Math.Round(lineItem.AllItemsFullWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.AllItemsFullProductCodeEmptyWeight:
                    return lineItem.AllItemsFullProductCodeEmptyWeight > 0
                        ? Math.Round(lineItem.AllItemsFullProductCodeEmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code
                        : Math.Round(lineItem.AllItemsEmptyWeight, 2).ToString("F2") + " " + defaultWeightUom.Code;
                case TemplateTagTypes.FullProductCodePackQuantity:
                    return NormalizePackQuantity(lineItem.FullProductCodePackQuantities);
            }

            return templateTag.TextToPrint;
        }

        /// <summary>
        /// Maps null, whitespace and the exact string "0" to "1". Any other text, such as "00" or
        /// "0.0", is returned unchanged.
        /// </summary>
        private static string NormalizePackQuantity(string value)
        {
            return string.IsNullOrWhiteSpace(value) || value == "0" ? "1" : value;
        }
    }
}
