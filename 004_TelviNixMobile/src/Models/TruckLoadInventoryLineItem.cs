/*
 * Describes one line of inventory on a loaded truck, with product, lot, tag, hazard-shipping and
 * weight details alongside their full product code counterparts. The computed properties are
 * marked to stay out of JSON, so they are derived from the stored fields on each read rather than
 * saved. Equality and hashing compare a fixed set of fifteen fields. This lets two separately
 * built lines count as the same item in comparisons and in hash-based collections.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class TruckLoadInventoryLineItem
    {
        public TruckLoadInventoryLineItem()
        {
        }

        public DateTime LoadedAt { get; set; }
        public bool AmendedLineItem { get; set; }
        public bool IsEmpty { get; set; }
        public bool IsFullReturn { get; set; }
        public bool IsHardGood { get; set; }
        public bool IsNewLineItemFromSecondaryWorkflow { get; set; }
        public bool IsReturnFromDelivery { get; set; }
        public bool IsUnsavedAmendItem { get; set; }
        public bool Selected { get; set; }
        public decimal QuantityOnTruck { get; set; }//keyfield
        public int ProductCodeId { get; set; }//keyfield
        public string CrossRef { get; set; }//keyfield
        public string ErGuideNumber { get; set; }
        public string CatGrpType { get; set; }
        public string FullProductCodeErGuideNumber { get; set; }
        public string LotNumber { get; set; }//keyfield
        public string Package { get; set; }
        public string FullProductCodePackage { get; set; }
        public string PackingGroup { get; set; }
        public string FullProductCodePackingGroup { get; set; }
        public string ProductCodeDescription { get; set; }
        public string ProductCodeName { get; set; }//keyfield
        public string FullProductCodeName { get; set; }
        public string ProperShippingName { get; set; }
        public string FullProductCodeProperShippingName { get; set; }
        public string ReportableQuantity { get; set; }
        public string FullProductCodeReportableQuantity { get; set; }
        public string SpecialPermitNumber { get; set; }
        public string FullProductCodeSpecialPermitNumber { get; set; }
        public decimal EmptyWeight { get; set; }
        public decimal FullWeight { get; set; }
        public decimal FullProductCodeEmptyWeight { get; set; }
        public decimal FullProductCodeFullWeight { get; set; }
        public decimal UnitEmptyWeight { get; set; }
        public decimal UnitFullWeight { get; set; }
        public decimal UnitFullProductCodeEmptyWeight { get; set; }
        public decimal UnitFullProductCodeFullWeight { get; set; }
        public decimal AllItemsFullWeight { get; set; }
        public decimal AllItemsEmptyWeight { get; set; }
        public decimal AllItemsFullProductCodeFullWeight { get; set; }
        public decimal AllItemsFullProductCodeEmptyWeight { get; set; }
        public decimal ProductCodePackQuantity { get; set; }
        public string ProductCodePackQuantities { get; set; }
        public decimal FullProductCodePackQuantity { get; set; }
        public string FullProductCodePackQuantities { get; set; }
        public decimal FullProductCodeUnpackedQuantityOnTruck { get; set; }
        public decimal UnpackedQuantityOnTruck { get; set; }
        public string TrackNum { get; set; }
        public string TripNumber { get; set; }
        public ProductCode FullProductCode { get; set; }
        public ProductCode ProductCode { get; set; }
        public HardGoodProductCode HardGoodProductCode { get; set; }

        /// <summary>
        /// True only for a line that is neither a hard good nor tagged by cross reference or track
        /// number.
        /// </summary>
        [JsonIgnore]
        public bool IsNotScanned => IsHardGood == false && IsTagged == false;

        /// <summary>
        /// Each read builds a fresh instance, so compare against it with Equals, not by reference;
        /// two Empty results are equal under Equals because every compared field holds its default.
        /// </summary>
        [JsonIgnore]
        public static TruckLoadInventoryLineItem Empty => new TruckLoadInventoryLineItem();

        /// <summary>
        /// A line counts as tagged when either CrossRef or TrackNum passes the HasValue check; one
        /// is enough.
        /// </summary>
        [JsonIgnore]
        public bool IsTagged => this.CrossRef.HasValue() || this.TrackNum.HasValue();

        /// <summary>
        /// Clamps negative quantities to zero for manifest output, e.g. -2 gives 0 and 5 gives 5.
        /// </summary>
        [JsonIgnore]
        public decimal QuantityOnTruckForManifest => this.QuantityOnTruck > 0 ? this.QuantityOnTruck : 0;

        /// <summary>
        /// UN Hazard Identifier used on manifests. 
        /// </summary>
        public string UNHazardIdentifier { get; set; }

        /// <summary>
        /// Unit Identifier used on manifests. 
        /// </summary>
        public string UNNumber { get; set; }

        public decimal EmptyCylinderQuantity { get; set; }
        public decimal FullCylinderQuantity { get; set; }


        #region Equals and GetHashCode
        /// <summary>
        /// Equality covers only the flags, identifiers, names, lot, pack quantity strings and
        /// quantities listed below; weights, hazard fields, LoadedAt, Selected and the product code
        /// objects are ignored. The exact-type check means an instance of a derived type never
        /// equals a base instance. Strings compare ordinally and case-sensitively, with two nulls
        /// counting as equal; decimals compare by value, so 1.0 equals 1.00.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (TruckLoadInventoryLineItem)obj;
            return this.AmendedLineItem == other.AmendedLineItem &&
                   this.IsEmpty == other.IsEmpty &&
                   this.IsFullReturn == other.IsFullReturn &&
                   this.IsHardGood == other.IsHardGood &&
                   this.ProductCodeId == other.ProductCodeId &&
                   this.CrossRef == other.CrossRef &&
                   this.LotNumber == other.LotNumber &&
                   this.ProductCodeDescription == other.ProductCodeDescription &&
                   this.QuantityOnTruck == other.QuantityOnTruck &&
                   this.ProductCodeName == other.ProductCodeName &&
                   this.TrackNum == other.TrackNum &&
                   this.ProductCodePackQuantities == other.ProductCodePackQuantities &&
                   this.FullProductCodePackQuantities == other.FullProductCodePackQuantities &&
                   this.FullProductCodeUnpackedQuantityOnTruck == other.FullProductCodeUnpackedQuantityOnTruck &&
                   this.UnpackedQuantityOnTruck == other.UnpackedQuantityOnTruck;
        }

        /// <summary>
        /// Combines the same fifteen fields that Equals compares, starting from 17 and folding each
        /// one in as hash * 23 + fieldHash, with null strings contributing 0; a field added to
        /// Equals must be added here too, or equal items could hash differently. With the default
        /// unchecked arithmetic, the running product wraps on overflow instead of throwing. All
        /// these properties are settable, so changing one after the item is stored in a hash set or
        /// used as a dictionary key changes its hash, and the item can no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 17;
            hash = hash * 23 + AmendedLineItem.GetHashCode();
            hash = hash * 23 + IsEmpty.GetHashCode();
            hash = hash * 23 + IsFullReturn.GetHashCode();
            hash = hash * 23 + IsHardGood.GetHashCode();
            hash = hash * 23 + QuantityOnTruck.GetHashCode();
            hash = hash * 23 + ProductCodeId.GetHashCode();
            hash = hash * 23 + (CrossRef?.GetHashCode() ?? 0);
            hash = hash * 23 + (LotNumber?.GetHashCode() ?? 0);
            hash = hash * 23 + (ProductCodeDescription?.GetHashCode() ?? 0);
            hash = hash * 23 + (ProductCodeName?.GetHashCode() ?? 0);
            hash = hash * 23 + (TrackNum?.GetHashCode() ?? 0);
            hash = hash * 23 + (ProductCodePackQuantities?.GetHashCode() ?? 0);
            hash = hash * 23 + (FullProductCodePackQuantities?.GetHashCode() ?? 0);
            hash = hash * 23 + FullProductCodeUnpackedQuantityOnTruck.GetHashCode();
            hash = hash * 23 + UnpackedQuantityOnTruck.GetHashCode();
            return hash;
        }
        #endregion
    }
}
