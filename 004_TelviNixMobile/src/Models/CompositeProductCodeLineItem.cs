/*
 * Builds a one-line lot summary for one parsed product code. Shipped asset entries are grouped by
 * lot, each lot's delivered volume is the capacity times its asset count, and the lots are joined
 * after the formatted code.
 */
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models;

public class CompositeProductCodeLineItem
{
    public IEnumerable<AssetEntry> AssetEntries { get; set; }

    public CompositeProductCode ProductCode { get; set; }

    public string LotsWithDeliveredVolumes
    {
        get
        {
            // Only shipped entries with a lot number count; each distinct lot becomes one group
            // whose size is its asset count.
            var lots = AssetEntries.Where(ae => ae.HasLotNumber && ae.IsShip)
                                   .GroupBy(ae => ae.LotNumber)
                                   .Select(CreateLot)
                                   .Select(lot => lot.Formatted);

            var lotsFormatted = string.Join(", ", lots);
            // Without a product code only the lots label and the list are shown.
            return ProductCode == null
                       ? $"{LocalizableStrings.LotsLabel}: {lotsFormatted}"
                       : $"{FormattedProductCode}, {LocalizableStrings.LotsLabel}: {lotsFormatted}";
        }
    }

    public string FormattedProductCode => $"{ProductCode.CoreProductCodeName} {ProductCode.Capacity:F3} {ProductCode.CapacityUnitOfMeasure}";

    private LotAndDeliveredVolume CreateLot(IGrouping<string, AssetEntry> grouping)
    {
        // A missing product code gives capacity 0, so the lot prints as the bare lot number.
        return new LotAndDeliveredVolume(grouping.Key, ProductCode?.Capacity ?? 0m, ProductCode?.CapacityUnitOfMeasure, grouping.Count());
    }

    private class LotAndDeliveredVolume
    {
        private readonly decimal volumeDelivered;
        private string lotNumber;
        private decimal capacity;
        private string unitOfMeasure;

        public LotAndDeliveredVolume(string lotNumber, decimal capacity, string unitOfMeasure, int assetCount)
        {
            this.lotNumber = lotNumber;
            this.capacity = capacity;
            this.unitOfMeasure = unitOfMeasure;
            // Example: capacity 50 with 3 assets in the lot gives 150, printed as LOT1 (150.000L)
            // when the unit is L.
            volumeDelivered = this.capacity * assetCount;
        }

        /// <summary>
        /// Zero or negative capacity shows just the lot number, since no volume can be derived.
        /// </summary>
        public string Formatted => capacity <= 0
                                       ? lotNumber
                                       : $"{lotNumber} ({volumeDelivered:F3}{unitOfMeasure})";
    }
}
