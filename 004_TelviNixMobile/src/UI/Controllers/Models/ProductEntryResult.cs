/*
 * Carries the outcome of a product entry: not-scanned assets, a hard good or a service item, plus
 * lot number splits, volumes, a price override and an optional product to remove. The derived
 * quantity and name check NotScannedEntryResult first and fall back to HardGoodEntry, ignoring
 * ServiceItemEntry.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class ProductEntryResult
    {
        public NotScannedEntryResult NotScannedEntryResult { get; set; }
        public HardGoodEntry HardGoodEntry { get; set; }
        public ServiceItemEntry ServiceItemEntry { get; set; }

        public List<LotNumberWithDecimalQuantity> LotNumberQuantities { get; set; }

        public List<DecimalLine> NotScannedVolumes { get; set; }

        public MonetaryAmount UnitPriceOverrideAmount { get; set; }

        public Product ProductToRemove { get; set; }

        public bool IsProductRemovalRequested => ProductToRemove != null;

        /// <summary>
        /// Assets flagged ineligible for lot numbers are excluded; a set NotScannedEntryResult with
        /// null Assets yields 0 without falling back to the hard good.
        /// </summary>
        [JsonIgnore]
        public decimal LotEligibleQuantity
        {
            get
            {
                if (NotScannedEntryResult != null)
                {
                    return NotScannedEntryResult.Assets?.Where(a => !a.IsIneligibleForLotNumbers).Sum(a => a.Quantity) ??
                           0;
                }

                if (HardGoodEntry != null)
                {
                    return HardGoodEntry.Quantity;
                }

                return 0;
            }
        }

        /// <summary>
        /// Only the first asset's name is used, so a set result with no assets returns null even
        /// when a hard good is present.
        /// </summary>
        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                if (NotScannedEntryResult != null)
                {
                    return NotScannedEntryResult.Assets?.FirstOrDefault()?.DisplayName;
                }

                return HardGoodEntry?.HardGoodProductCode?.Name;
            }
        }
    }
}
