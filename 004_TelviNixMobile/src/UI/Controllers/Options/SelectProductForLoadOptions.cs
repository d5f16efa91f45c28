/*
 * Configures product selection for a load: line items already present, those being selected,
 * search and entry settings, and limits. Quantity totals are derived from SelectedLineItems on
 * each read and left out of JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class SelectProductForLoadOptions : ILotNumberCollectorOptions
    {
        public SelectProductForLoadOptions()
        {
            // ExistingLineItems starts empty rather than null, but SelectedLineItems starts null,
            // which every total treats as 0.
            ExistingLineItems = Enumerable.Empty<LoadLineItem>();
        }

        public IEnumerable<LoadLineItem> ExistingLineItems { get; set; }
        public IEnumerable<LoadLineItem> SelectedLineItems { get; set; }
        public SearchOptions SearchOptions { get; set; }

        [JsonIgnore]
        public int ScannedQuantity => SelectedLineItems?.Sum(li => li.SerializedAssetQuantity) ?? 0;

        [JsonIgnore]
        public decimal NonScannedQuantity => SelectedLineItems?.Sum(li => li.NonSerializedTotalQuantity) ?? 0;

        [JsonIgnore]
        public decimal NonScannedShipQuantity => SelectedLineItems?.Where(li => li.IsShip).Sum(li => li.NonSerializedTotalQuantity) ?? 0;

        /// <summary>
        /// Any selected item not flagged as ship counts as a return, so the ship and return totals
        /// together equal NonScannedQuantity.
        /// </summary>
        [JsonIgnore]
        public decimal NonScannedReturnQuantity => SelectedLineItems?.Where(li => !li.IsShip).Sum(li => li.NonSerializedTotalQuantity) ?? 0;

        /// <summary>
        /// Unless set otherwise, up to 999999 not-scanned units are allowed and bulk tanks are
        /// disallowed.
        /// </summary>
        public int MaxNotScannedQuantity { get; set; } = 999999;
        public bool HideOrderInfo { get; set; }
        public bool DisallowFullyTrackedProducts { get; set; }
        public bool DisallowBulkTanks { get; set; } = true;
        public bool DisallowExternallyPickedItems { get; set; }
        public AssetEntryMode EntryMode { get; set; }
        public List<LotNumberWithDecimalQuantity> LotNumbersWithQuantity { get; set; }
        public decimal? QuantityFromOtherLineItems { get; set; }
        public string OrderedLabel { get; set; }
    }
}
