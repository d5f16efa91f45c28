using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The assets reserved for one order of a trip during a reservation, kept until they are sent.
    /// </summary>
    public class ModifiedTripOrder
    {
        public string OrderNumber { get; set; }
        public List<ReservedAssetResult> ReservedAssets { get; set; } = new List<ReservedAssetResult>();
        public DateTimeOffset TimeStamp { get; set; }
    }
}
