/*
 * Builds truck load inventory line items from three sources: a loaded truck item, an amended line
 * item, and delivery values passed in field by field. Each creation method sets the item's
 * identity, flags and quantity. When a product code and a full product code are present, it then
 * fills in values from custom info records for a fixed set of type ids. These custom info steps
 * read QuantityOnTruckForManifest and QuantityOnTruck from the item, so they must run after the
 * quantity has been assigned.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Processors;

public class TruckLoadInventoryLineItemFactory
{
    private CustomInfoRepository customInfoRepository;
    private ProductCodeRepository productCodeRepository;
    /// <summary>
    /// Type ids requested on every custom info lookup; custom info of any other type is never read
    /// into a line item.
    /// </summary>
    private readonly int[] customInfoKeys;

    public TruckLoadInventoryLineItemFactory(
        CustomInfoRepository customInfoRepository,
        ProductCodeRepository productCodeRepository)
    {
        this.customInfoRepository = customInfoRepository;
        this.productCodeRepository = productCodeRepository;
        customInfoKeys = new []
            { (int)CustomInfo.KnownTypes.ErGuideNumber, 
              (int)CustomInfo.KnownTypes.EmptyWeight, 
              (int)CustomInfo.KnownTypes.Package, 
              (int)CustomInfo.KnownTypes.PackingGroup, 
              (int)CustomInfo.KnownTypes.ProperShippingName, 
              (int)CustomInfo.KnownTypes.ReportableQuantity, 
              (int)CustomInfo.KnownTypes.SpecialPermitNumber, 
              (int)CustomInfo.KnownTypes.TotalWeight, 
              (int)CustomInfo.KnownTypes.PackQuantity };
    }

    /// <summary>
    /// An empty product code gets its full counterpart from GetFullForEmpty, and a non-empty code
    /// serves as its own full code. If the repository returns no code for the item's TId, both
    /// codes are null and both custom info steps are skipped. The id and name then fall back to the
    /// load item's own values, and the description to the localized unknown text.
    /// </summary>
    public TruckLoadInventoryLineItem CreateFromLoadItem(TruckLoadWithInventory load, TruckLoadWithInventory.TruckLoadWithInventoryProductCodeItem loadItem)
    {
        var productCode = productCodeRepository.Get(loadItem.ProductCode.TId);
        var fullProductCode = productCode;
        if (productCode is {IsEmpty: true})
        {
            fullProductCode = productCodeRepository.GetFullForEmpty(loadItem.ProductCode.TId);
        }

        var inventoryLineItem = new TruckLoadInventoryLineItem
        {
            AmendedLineItem = load.AmendedLineItem,
            CrossRef = loadItem.CrossRef,
            IsEmpty = productCode?.IsEmpty ?? false,
            IsFullReturn = loadItem.IsFullReturn,
            LoadedAt = load.EffectiveDate,
            LotNumber = loadItem.LotNumber,
            FullProductCode = fullProductCode,
            ProductCode = productCode,
            ProductCodeDescription = productCode?.Description ?? LocalizableStrings.UnknownProductCode,
            ProductCodeId = productCode?.Id ?? loadItem.ProductCode.TId,
            ProductCodeName = productCode?.Name ?? loadItem.ProductCode.Name,
            QuantityOnTruck = loadItem.Quantity,
            TrackNum = loadItem.TrackNum,
            TripNumber = load.TripNumber
        };

        if (productCode != null)
        {
            SetLineItemCustomInfo(inventoryLineItem);
        }

        if (fullProductCode != null)
        {
            SetLineItemFullProductCodeCustomInfo(inventoryLineItem);
        }
        
        return inventoryLineItem;
    }

    /// <summary>
    /// QuantityOnTruck is the amended quantity minus quantityOnTruck: amended 12 with 10 already on
    /// the truck gives 2. Name and description come from the amended line, not from the repository.
    /// The item is flagged as amended, unsaved, selected and new from the secondary workflow.
    /// </summary>
    public TruckLoadInventoryLineItem CreateFromAmendedLineItem(TruckLoadAmendLineItem amendedLineItem, 
        string tripNumber, 
        decimal quantityOnTruck, 
        DateTime loadedAt)
    {
        var productCode = productCodeRepository.Get(amendedLineItem.ProductCodeId);

        var fullProductCode = productCode;
        if (productCode is {IsEmpty: true})
        {
            fullProductCode = productCodeRepository.GetFullForEmpty(amendedLineItem.ProductCodeId);
        }

        var lineItem = new TruckLoadInventoryLineItem
        {
            AmendedLineItem = true,
            IsEmpty = productCode?.IsEmpty ?? false,
            IsHardGood = amendedLineItem.IsHardGood,
            IsNewLineItemFromSecondaryWorkflow = true,
            IsUnsavedAmendItem = true,
            LoadedAt = loadedAt,
            FullProductCode = fullProductCode,
            ProductCode = productCode,
            ProductCodeDescription = amendedLineItem.ProductCodeDescription,
            ProductCodeId = amendedLineItem.ProductCodeId,
            ProductCodeName = amendedLineItem.ProductCodeName,
            QuantityOnTruck = amendedLineItem.QuantityOnTruck - quantityOnTruck,
            Selected = true,
            TripNumber = tripNumber
        };

        if (productCode != null)
        {
            SetLineItemCustomInfo(lineItem);
        }

        if (fullProductCode != null)
        {
            SetLineItemFullProductCodeCustomInfo(lineItem);
        }
        
        return lineItem;
    }

    /// <summary>
    /// Track number and cross reference are dropped for not-scanned and hard-good lines.
    /// IsReturnFromDelivery is the inverse of isShip, which is what the delivered-line processor's
    /// match on that flag relies on. A hard-good line has no ProductCode here, so only the
    /// full-code step can run for it.
    /// </summary>
    public TruckLoadInventoryLineItem Create(
        bool isHardGood,
        ProductCode productCode, 
        HardGoodProductCode hardGoodProductCode, 
        int productCodeId, 
        string productCodeName, 
        string productCodeDescription, 
        decimal quantity, 
        string lotNumber, 
        bool isNotScanned, 
        string crossRef, 
        string trackNum, 
        bool isEmpty, 
        DateTime loadedAt, 
        bool isFullReturn,
        bool isShip,
        ProductCode fullProductCode)
    {
        var inventoryLineItem = new TruckLoadInventoryLineItem
        {
            IsHardGood = isHardGood,
            ProductCode = productCode,
            HardGoodProductCode = hardGoodProductCode,
            ProductCodeId = productCodeId,
            ProductCodeName = productCodeName,
            ProductCodeDescription = productCodeDescription,
            QuantityOnTruck = quantity,
            LotNumber = lotNumber,
            CrossRef = isNotScanned || isHardGood ? null : crossRef,
            TrackNum = isNotScanned || isHardGood ? null : trackNum,
            IsEmpty = isEmpty,
            LoadedAt = loadedAt,
            IsFullReturn = isFullReturn,
            IsReturnFromDelivery = !isShip,
            FullProductCode = fullProductCode
        };

        if (productCode != null)
        {
            SetLineItemCustomInfo(inventoryLineItem);
        }

        if (fullProductCode != null)
        {
            SetLineItemFullProductCodeCustomInfo(inventoryLineItem);
        }

        return inventoryLineItem;
    }

    
    /// <summary>
    /// Reads custom info for the line's ProductCode id into a dictionary keyed by type id. A
    /// missing type leaves its text field as an empty string. ToDictionary throws if two records
    /// share a type id.
    /// </summary>
    private void SetLineItemCustomInfo(TruckLoadInventoryLineItem lineItem)
    {
        var customInfoByTypeId = customInfoRepository.GetByItemIdAndTypeIds(
                lineItem.ProductCode.Id,
                customInfoKeys)
            .ToDictionary(ci => ci.TypeId, ci => ci);
        
        lineItem.ErGuideNumber = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ErGuideNumber, out var erGuideCI) ? erGuideCI.Value : "";
        lineItem.Package = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.Package, out var packageCI) ? packageCI.Value : "";
        lineItem.PackingGroup = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.PackingGroup, out var packingGroupCI) ? packingGroupCI.Value : "";
        lineItem.ProperShippingName = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ProperShippingName, out var shippingNameCI) ? shippingNameCI.Value : "";
        lineItem.ReportableQuantity = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ReportableQuantity, out var reportableQuantityCI) ? reportableQuantityCI.Value : "";
        lineItem.SpecialPermitNumber = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.SpecialPermitNumber, out var specialPermitNumberCI) ? specialPermitNumberCI.Value : "";

        // Override UnitEmptyWeight (in case of a changed UnitWeight)
        if (customInfoByTypeId.TryGetValue((int)CustomInfo.KnownTypes.EmptyWeight, out var unitEmptyWeight) &&
            decimal.TryParse(unitEmptyWeight.Value, out decimal convertedUnitEmptyWeight))
        {
            // The total is the unit weight times QuantityOnTruckForManifest, for example 15.5 × 4
            // = 62. A missing or unparseable value sets the total to 0 and leaves UnitEmptyWeight
            // unchanged.
            lineItem.UnitEmptyWeight = convertedUnitEmptyWeight;
            lineItem.EmptyWeight = convertedUnitEmptyWeight * lineItem.QuantityOnTruckForManifest;
        }
        else
        {
            lineItem.EmptyWeight = 0.0m;
        }

        // Override UnitFullWeight (in case of a changed UnitWeight)
        if (customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.TotalWeight, out var unitFullWeight) &&
            decimal.TryParse(unitFullWeight.Value, out decimal convertedUnitFullWeight))
        {
            // Same rule as the empty weight: 20 × 4 gives 80, and a missing or unparseable
            // TotalWeight sets FullWeight to 0 while UnitFullWeight keeps its value.
            lineItem.UnitFullWeight = convertedUnitFullWeight;
            lineItem.FullWeight = convertedUnitFullWeight * lineItem.QuantityOnTruckForManifest;
        }
        else
        {
            lineItem.FullWeight = 0.0m;
        }

        // According to the requestor, Unpacked Size is actually a multiplier of the PackageSize
        // so we are just going to fix the naming rather than change these variable names.
        if(customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.PackQuantity, out var multiplier) &&
            decimal.TryParse(multiplier.Value, out var packageSizeMultiplier))
        {
            // A multiplier of 1 or less counts as 1: pack quantity 6 with 4 on the manifest gives
            // 24, and 0.5 gives 4. The raw multiplier is still stored in ProductCodePackQuantity.
            lineItem.UnpackedQuantityOnTruck = lineItem.QuantityOnTruckForManifest * (packageSizeMultiplier > 1 ? packageSizeMultiplier : 1);
            lineItem.ProductCodePackQuantity = packageSizeMultiplier;
        }
        else
        {
            // Without a parseable pack quantity, the unpacked value copies QuantityOnTruck rather
            // than QuantityOnTruckForManifest.
            lineItem.UnpackedQuantityOnTruck = lineItem.QuantityOnTruck;
        }
    }

    /// <summary>
    /// Follows the same steps as SetLineItemCustomInfo, but reads custom info for the
    /// FullProductCode id and writes the FullProductCode fields. Quantities are still taken from
    /// the line itself.
    /// </summary>
    private void SetLineItemFullProductCodeCustomInfo(TruckLoadInventoryLineItem lineItem)
    {
        var customInfoByTypeId = customInfoRepository.GetByItemIdAndTypeIds(
                lineItem.FullProductCode.Id,
                customInfoKeys)
            .ToDictionary(ci => ci.TypeId, ci => ci);
        
        lineItem.FullProductCodeErGuideNumber = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ErGuideNumber, out var erGuideCI) ? erGuideCI.Value : "";
        lineItem.FullProductCodePackage = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.Package, out var packageCI) ? packageCI.Value : "";
        lineItem.FullProductCodePackingGroup = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.PackingGroup, out var packingGroupCI) ? packingGroupCI.Value : "";
        lineItem.FullProductCodeProperShippingName = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ProperShippingName, out var shippingNameCI) ? shippingNameCI.Value : "";
        lineItem.FullProductCodeReportableQuantity = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.ReportableQuantity, out var reportableQuantityCI) ? reportableQuantityCI.Value : "";
        lineItem.FullProductCodeSpecialPermitNumber = customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.SpecialPermitNumber, out var specialPermitNumberCI) ? specialPermitNumberCI.Value : "";

        // Override UnitEmptyWeight (in case of a changed UnitWeight)
        if (customInfoByTypeId.TryGetValue((int)CustomInfo.KnownTypes.EmptyWeight, out var unitEmptyWeight) &&
            decimal.TryParse(unitEmptyWeight.Value, out decimal convertedUnitEmptyWeight))
        {
            lineItem.UnitFullProductCodeEmptyWeight = convertedUnitEmptyWeight;
            // For example, a full code's unit empty weight of 15.5 with 4 on the manifest gives
            // 62; a missing or unparseable value gives 0.
            lineItem.FullProductCodeEmptyWeight = convertedUnitEmptyWeight * lineItem.QuantityOnTruckForManifest;
        }
        else
        {
            lineItem.FullProductCodeEmptyWeight = 0.0m;
        }

        // Override UnitFullWeight (in case of a changed UnitWeight)
        if (customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.TotalWeight, out var unitFullWeight) &&
            decimal.TryParse(unitFullWeight.Value, out decimal convertedUnitFullWeight))
        {
            lineItem.UnitFullProductCodeFullWeight = convertedUnitFullWeight;
            lineItem.FullProductCodeFullWeight = convertedUnitFullWeight * lineItem.QuantityOnTruckForManifest;
        }
        else
        {
            lineItem.FullProductCodeFullWeight = 0.0m;
        }

        if(customInfoByTypeId.TryGetValue((int) CustomInfo.KnownTypes.PackQuantity, out var multiplier) &&
           decimal.TryParse(multiplier.Value, out var packageSizeMultiplier))
        {
            // Multipliers of 1 or less count as 1, just as for the line's own code; the raw value
            // is kept in FullProductCodePackQuantity.
            lineItem.FullProductCodeUnpackedQuantityOnTruck = lineItem.QuantityOnTruckForManifest * (packageSizeMultiplier > 1 ? packageSizeMultiplier : 1);
            lineItem.FullProductCodePackQuantity = packageSizeMultiplier;
        }
        else
        {
            // Without a parseable pack quantity, this falls back to QuantityOnTruck, matching the
            // behaviour for the line's own product code.
            lineItem.FullProductCodeUnpackedQuantityOnTruck = lineItem.QuantityOnTruck;
        }
    }
    
}
