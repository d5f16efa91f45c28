/*
 * Holds one product line of a truck load. It is an asset line when ProductCode is set and a
 * hard-good line when HardGoodProductCode is set. Derived properties compare the counted total
 * with the ordered total, and take the name and description from whichever code is present.
 * Whether a reason code may be skipped is looked up once and then cached on the instance.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    public class LoadLineItem
    {
        /// <summary>
        /// Custom info type ids passed to the repository lookup: the first is used for asset lines,
        /// the second for hard-good lines.
        /// </summary>
        private const int SortedAssetsReturnReasonCodeNotRequiredTypeId = 355;
        private const int SortedHardGoodsReturnReasonCodeNotRequiredTypeId = 356;

        /// <summary>
        /// Cache for IsReasonCodeNotRequired; it stays null until the first read.
        /// </summary>
        private bool? isReasonCodeNotRequired;

        public ProductCode ProductCode { get; set; }
        public HardGoodProductCode HardGoodProductCode { get; set; }
        public int OrderedAssetQuantity { get; set; }
        public decimal OrderedHardGoodQuantity { get; set; }
        public int SerializedAssetQuantity { get; set; }
        public int NonSerializedAssetQuantity { get; set; }
        public decimal NonSerializedHardGoodQuantity { get; set; }
        public DifferenceReasonCode ReasonCode { get; set; }
        public bool IsShip { get; set; }
        public string OrderNumber { get; set; }
        public string DeliverToName { get; set; }
        public bool IsSortTripDoneInExternalSystem { get; set; }
        public List<LotNumberWithQuantity> AssetLotNumbers { get; set; }
        public List<LotNumberWithDecimalQuantity> HardGoodLotNumbers { get; set; }
        public TripDetailAssetProductCodeStatuses ProductCodeStatus { get; set; }
        public List<AssetEntry> Assets { get; set; } = new List<AssetEntry>();

        /// <summary>
        /// Builds a section header. It returns the localized not-on-order text when OrderNumber has
        /// no value, otherwise the order number with the deliver-to name in parentheses, e.g. "1001
        /// (Depot)", or just "1001" when there is no name.
        /// </summary>
        public static string GetSectionTitle(LoadLineItem lineItem)
        {
            if (lineItem.OrderNumber.DoesNotHaveValue())
            {
                return LocalizableStrings.LineItemNotOnOrder;
            }

            return lineItem.DeliverToName.HasValue()
                       ? lineItem.OrderNumber + " (" + lineItem.DeliverToName + ")"
                       : lineItem.OrderNumber;
        }

        [JsonIgnore]
        public decimal OrderedQuantity => OrderedAssetQuantity + OrderedHardGoodQuantity;
        [JsonIgnore]
        public decimal NonSerializedTotalQuantity => NonSerializedAssetQuantity + NonSerializedHardGoodQuantity;
        /// <summary>
        /// The counted total is serialized assets plus non-serialized assets and hard goods. For
        /// example, 3 serialized, 2 non-serialized and 1.5 hard goods give 6.5, which against an
        /// ordered 6.5 makes Completed true.
        /// </summary>
        [JsonIgnore]
        public decimal ActualQuantity => SerializedAssetQuantity + NonSerializedTotalQuantity;
        /// <summary>
        /// ProductCode wins whenever it is set, so a line with both codes shows the asset name; a
        /// line with neither code yields null.
        /// </summary>
        [JsonIgnore]
        public string DisplayName => IsAssetLineItem ? ProductCode.Name : HardGoodProductCode?.Name;
        [JsonIgnore]
        public string Description => IsAssetLineItem ? ProductCode.Description : HardGoodProductCode?.Description;
        [JsonIgnore]
        public bool OrderedExceedsActual => ActualQuantity > OrderedQuantity;
        [JsonIgnore]
        public bool Completed => ActualQuantity == OrderedQuantity;
        [JsonIgnore]
        public bool Incomplete => ActualQuantity < OrderedQuantity;
        [JsonIgnore]
        public bool IsAssetLineItem => ProductCode != null;
        [JsonIgnore]
        public bool IsHardGoodsLineItem => HardGoodProductCode != null;
        
        [JsonIgnore]
        public virtual bool IsReasonCodeNotRequired
        {
            get
            {
                // Once computed, the cached answer is returned without querying again, so later
                // changes to the product codes are not reflected.
                if (isReasonCodeNotRequired.HasValue)
                {
                    return isReasonCodeNotRequired.Value;
                }

                var customInfoRepository = IoC.Resolve<CustomInfoRepository>();
                
                int? itemId = null;
                int? translationId = null;
                // The asset code is checked first, so it picks the type id when both codes are
                // set.
                if (ProductCode != null)
                {
                    itemId = ProductCode.Id;
                    translationId = SortedAssetsReturnReasonCodeNotRequiredTypeId;
                }
                else if (HardGoodProductCode != null)
                {
                    itemId = HardGoodProductCode.Id;
                    translationId = SortedHardGoodsReturnReasonCodeNotRequiredTypeId;
                }

                if (itemId != null && translationId != null)
                {
                    // Only the first row returned is used; no row, or a row whose BooleanValue is
                    // null, gives false.
                    isReasonCodeNotRequired = customInfoRepository
                                                  .GetByItemIdAndTypeId(itemId.Value, translationId.Value)
                                                  .FirstOrDefault()?.BooleanValue ?? false;
                }
                else
                {
                    // With neither code there is nothing to look up, so the line is treated as
                    // needing a reason code.
                    isReasonCodeNotRequired = false;
                }
                
                return isReasonCodeNotRequired.Value;
            }
        }
    }

    public static class LoadLineItemExtensions
    {
        public static bool DoesNotIncludeAssetLineWith(this IEnumerable<LoadLineItem> loadLineItems, int productCodeId)
        {
            // True when no asset line has the given product code id; hard-good lines are ignored,
            // and an empty sequence gives true.
            return !loadLineItems.Any(l => l.IsAssetLineItem && l.ProductCode.Id == productCodeId);
        }
    }
}
