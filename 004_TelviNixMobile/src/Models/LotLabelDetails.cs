/*
 * Describes a lot for label printing, with per-label quantities from which the asset and printed
 * totals are derived.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class LotLabelDetails
    {
        public string LotNumber { get; set; }

        public DateTime CreatedDate { get ; set; }

        public Rack Rack { get; set; }

        public AssetFamily AssetFamily { get; set; }

        public bool IsRampLot { get; set; }

        public List<PrintableLabelQuantity> PrintableLabelQuantities { get; set; } = new List<PrintableLabelQuantity>();

        /// <summary>
        /// Both totals come from extension methods on the quantity list and are left out of JSON,
        /// so they are worked out again on each read.
        /// </summary>
        [JsonIgnore]
        public int AssetQuantity => PrintableLabelQuantities.AssetQuantity();

        [JsonIgnore]
        public int PrintedLabelQuantity => PrintableLabelQuantities.PrintedLabelQuantity();
    }
}
