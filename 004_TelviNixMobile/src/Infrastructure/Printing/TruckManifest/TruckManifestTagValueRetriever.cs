/*
 * Resolves the text that a truck manifest template tag prints, either for the load as a whole or
 * for a single line item. The constructor takes a snapshot once of the session, the default
 * location and its address, the default weight unit and the location's logo. Every value returned
 * later reflects the session as it was at construction. The generic GetTagValue chooses between
 * the load-level switch and the line-item switch based on the context it is given. Tags that a
 * switch does not handle fall back to the tag's own TextToPrint.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.TruckManifest
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Data.Repositories.Live;
    using Data.Repositories.Reference;
    using Interfaces;
    using Models;
    using ReceiptPrinting;
    using UI.Actions;
    using Extensions;
    using ReceiptPrinting.TemplateEngine;

    public class TruckManifestTagValueRetriever
    {
        private readonly AuthenticationSession authenticationSession;
        private readonly Location currentWorkingLocation;
        private readonly string logoBase64;
        private readonly UnitOfMeasure defaultWeightUom;
        private readonly Address workingLocationAddress;

        public TruckManifestTagValueRetriever(
            IPreferencesManager preferencesManager, 
            IReceiptLogoRepository receiptLogoRepository, 
            ILocationRepository locationRepository, 
            IEventTracker eventTracker)
        {
            this.authenticationSession = preferencesManager.AuthenticationSession;
            var uomRepository = IoC.Resolve<UnitOfMeasureRepository>();
            // The Code of this unit is appended to every weight string this class returns.
            this.defaultWeightUom = uomRepository.GetDefaultUnitOfMeasure(2);

            // Without a default location, 0 is used as the key for the logo lookup, while the
            // location itself stays null.
            var locationTid = this.authenticationSession.DefaultLocationTId ?? 0;
            this.currentWorkingLocation = this.authenticationSession.DefaultLocationTId.HasValue
                                              ? locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId)
                                              : null;

            if (this.currentWorkingLocation?.AddressId != null)
            {
                var addressRepository = IoC.Resolve<AddressRepository>();
                this.workingLocationAddress = addressRepository.Get(this.currentWorkingLocation.AddressId.Value);
            }

            // If loading the logo fails, the exception is tracked with the location id and
            // swallowed. This leaves logoBase64 null, so the Logo tag prints nothing instead of
            // the constructor throwing.
            try
            {
                this.logoBase64 = receiptLogoRepository.GetForLocation(locationTid)?.ConvertedLogoBase64;

            }
            catch (Exception e)
            {
                eventTracker.TrackException(e, new Dictionary<string, string> { { "locationId", locationTid.ToString() } });
            }
        }

        /// <summary>
        /// A null tag gives an empty string. A null context, or any context that is not a
        /// TruckLoadInventoryLineItem, goes to the load-level overload. A line item goes to the
        /// line-item switch.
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

            if (context is TruckLoadInventoryLineItem truckLoadInventoryLineItem)
            {
                return GetTruckInventoryLineItemTagValue(templateTag, action, truckLoadInventoryLineItem);
            }
                
            return GetTagValue(templateTag, action);
        }

        public string GetTagValue(ITemplateTag templateTag, TruckLoadInventoryAction action)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }
            
            // Cases that return directly produce the full value. Signature only sets image bytes
            // and then breaks, so it prints TextToPrint, as does any tag not listed here.
            switch (templateTag.TagType)
            {
                    // Load Summary NOT Line Item
                case TemplateTagTypes.BranchLocationMId:
                case TemplateTagTypes.DepartingLocation:
                case TemplateTagTypes.LocationName:
                    // All three location tags print the same MId, or null when the session had no
                    // default location.
                    return this.currentWorkingLocation?.MId;
                    
                case TemplateTagTypes.DepartingLocationAddress:
                    return this.workingLocationAddress == null
                               ? string.Empty
                               : string.Join(Environment.NewLine, this.workingLocationAddress.DisplayAddressForDeliveryReceipts);
                case TemplateTagTypes.FullName:
                    return string.Concat(this.authenticationSession.FirstName, " ", this.authenticationSession.LastName);
                case TemplateTagTypes.DriverNumber:
                    return this.authenticationSession.AccountingUserId;
                case TemplateTagTypes.CylinderTotal:
                    // Quantities are summed first and then cast to int, so fractions are
                    // truncated: items of 2.5 and 1 give 3.5, which prints as 3.
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.QuantityOnTruckForManifest)).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.EmptyCylinders:
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.EmptyCylinderQuantity)).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.FullCylinders:
                    return ((int)action.PrintItemsForTemplate.Sum(li => li.FullCylinderQuantity)).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.ManifestId:
                    // The truck's MId followed by 14 digits of the current UTC time, down to the
                    // second.
                    return this.authenticationSession.InventoryLocation.MId + DateTime.UtcNow.ToString("yyyyMMddHHmmss");
                case TemplateTagTypes.SignatureImage:
                    return action.SignatureData is { HasContent: true }
                               ? Convert.ToBase64String(action.SignatureData.Bytes)
                               : PrintConstants.EmptySignatureBase64;
                case TemplateTagTypes.Truck:
                case TemplateTagTypes.TruckNumber:
                case TemplateTagTypes.VehicleNumber:
                    return this.authenticationSession.InventoryLocation.MId;
                case TemplateTagTypes.TruckId:
                    return this.authenticationSession.InventoryLocation.TId.ToString();
                case TemplateTagTypes.WeightTotal:
                    // Each item contributes one weight. Items flagged empty, or whose product code
                    // is marked empty, prefer the empty weight, and all others prefer the full
                    // weight. When the preferred product is not positive, the other one is used.
                    // Example: an empty item with EmptyWeightPerItem 0, FullWeightPerItem 20 and
                    // quantity 2 gives an empty weight of 0, so the full weight of 40 is used.
                    return action.PrintItemsForTemplate
                                 .Sum(
                                     li => {
                                         var emptyWeight = li.EmptyWeightPerItem * li.QuantityOnTruckForManifest;
                                         var fullWeight = li.FullWeightPerItem * li.QuantityOnTruckForManifest;
                                         
                                         if (li.IsEmpty || li.ProductCode?.IsEmpty == true)
                                         {
                                             return emptyWeight > 0 ? emptyWeight : fullWeight;
                                         }

                                         return fullWeight > 0 ? fullWeight : emptyWeight;
                                     }).ToString() + " " + this.defaultWeightUom.Code;

                case TemplateTagTypes.Space:
                    var spaceTemplateTag = templateTag as TemplateTag;
                    if (spaceTemplateTag == null)
                    {
                        return string.Empty;
                    }

                    // A TemplateTag with Size 3 prints three spaces. Zero or negative sizes, and
                    // tags of other classes, print nothing.
                    if (spaceTemplateTag.Size <= 0)
                    {
                        return string.Empty;
                    }

                    return new string(' ', spaceTemplateTag.Size);

                case TemplateTagTypes.Logo:
                    var logo = templateTag as LogoTemplateTag;
                    // Besides returning the base64 text, the decoded bytes are stored on the
                    // LogoTemplateTag instance passed in, which keeps them afterwards.
                    if (logo != null && !string.IsNullOrEmpty(this.logoBase64))
                    {
                        logo.ImageBytes = Convert.FromBase64String(this.logoBase64);
                    }

                    return this.logoBase64;
                    
                case TemplateTagTypes.CurrentDate:
                    // Uses local time, formatted with the current culture's short date and short
                    // time patterns.
                    var now = DateTime.Now;
                    return $"{now.ToShortDateString()} {now.ToShortTimeString()}";
                    
                case TemplateTagTypes.Driver:
                case TemplateTagTypes.DriverName:
                    return this.authenticationSession.UserDisplayName;
                
                case TemplateTagTypes.TripNumber:
                case TemplateTagTypes.Route:
                    // Only the first item's trip number is used. With no items, the result is
                    // null.
                    var firstLineItem = action.PrintItemsForTemplate.FirstOrDefault();
                    return firstLineItem?.TripNumber;
                case TemplateTagTypes.Signature:
                    var signature = templateTag as SignatureTemplateTag;
                    if (signature != null)
                    {
                        // The signature image is written onto the tag only when there is content.
                        // The returned text is still TextToPrint.
                        if (action.SignatureData != null && action.SignatureData.HasContent)
                        {
                            signature.ImageBytes = action.SignatureData.Bytes;
                        }
                    }

                    break;
                    
            }

            return templateTag.TextToPrint;
        }

        /// <summary>
        /// Handles only line-level tags. A load-level tag such as CylinderTotal, when met with a
        /// line-item context, is not computed here and prints its TextToPrint.
        /// </summary>
        private string GetTruckInventoryLineItemTagValue(ITemplateTag templateTag, TruckLoadInventoryAction action, TruckLoadInventoryLineItem lineItem)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }

            switch (templateTag.TagType)
            {
                    // Load Line Item NOT Load Summary
                case TemplateTagTypes.EmptyWeight:
                    // Uses the empty cylinder count. TotalWeight instead multiplies the full
                    // weight per item by the quantity on the truck: FullWeightPerItem 30 and
                    // quantity 2 print 60, a space, and the unit code.
                    return (lineItem.EmptyWeightPerItem * lineItem.EmptyCylinderQuantity) + " " + this.defaultWeightUom.Code;
                case TemplateTagTypes.EmptyCylinders:
                    // The casts here truncate fractional quantities, as the load totals do.
                    return ((int)lineItem.EmptyCylinderQuantity).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.ErGuideNumber:
                    return lineItem.ErGuideNumber;
                case TemplateTagTypes.FullCylinders:
                    return ((int)lineItem.FullCylinderQuantity).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.ItemQuantity:
                    return ((int)lineItem.QuantityOnTruckForManifest).ToString(CultureInfo.InvariantCulture);
                case TemplateTagTypes.Package:
                    return lineItem.Package;
                case TemplateTagTypes.PackingGroup:
                    return lineItem.PackingGroup;
                case TemplateTagTypes.ProductCode:
                    return lineItem.ProductCode?.Name ?? string.Empty;
                case TemplateTagTypes.ProductCodeId:
                    return lineItem.ProductCode?.Id.ToString() ?? string.Empty;
                case TemplateTagTypes.ProperShippingName:
                    // Prefers the stored shipping name. Otherwise it builds Category::Group::Type
                    // from the product code's asset names, or returns empty when there is no
                    // product code.
                    return lineItem.ProperShippingName.HasValue() ? lineItem.ProperShippingName : lineItem.ProductCode == null ? string.Empty : $"{lineItem.ProductCode.AssetCategoryName}::{lineItem.ProductCode.AssetGroupName}::{lineItem.ProductCode.AssetTypeName}";
                case TemplateTagTypes.ReportableQuantity:
                    return lineItem.ReportableQuantity;
                case TemplateTagTypes.SpecialPermitNumber:
                    return lineItem.SpecialPermitNumber;
                case TemplateTagTypes.TotalWeight:
                    return lineItem.FullWeightPerItem * lineItem.QuantityOnTruckForManifest + " " + this.defaultWeightUom.Code;
                case TemplateTagTypes.HazardClass:
                // Both hazard tags print the same UN hazard identifier.
                case TemplateTagTypes.UNHazardClass:
                    return lineItem.UNHazardIdentifier;
                case TemplateTagTypes.UNNumber:
                    return lineItem.UNNumber;
            }

            return templateTag.TextToPrint;
        }
    }
}
