/*
 * Per-lot quantities for one product on an action. Asset lots use LotNumberWithQuantity, and
 * hard-good lots use LotNumberWithDecimalQuantity.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class ActionLotQuantities
    {
        public ProductCode? ProductCode { get; set; }
        public HardGoodProductCode? HardGoodProductCode { get; set; }
        public List<LotNumberWithQuantity> LotAssetQuantities { get; set; }
        public List<LotNumberWithDecimalQuantity> LotHardGoodQuantities { get; set; }

        /// <summary>
        /// Derived from which code is set and skipped by JSON. Both flags can be true together, or
        /// both false.
        /// </summary>
        [JsonIgnore] public bool IsHardGood => !(HardGoodProductCode is null);
        [JsonIgnore] public bool IsAsset => !(ProductCode is null);
    }
}
