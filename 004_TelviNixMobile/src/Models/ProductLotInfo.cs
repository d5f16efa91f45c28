using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An open product lot with its ramp lots.
    /// </summary>
    public class ProductLotInfo
    {
        public int Id { get; set; }
        public string LotNumber { get; set; }
        public string AssetFamilyName { get; set; }
        public bool CanBeClosed { get; set; }
        public string CreatedByUser { get; set; }
        public DateTime DateOpened { get; set; }
        public List<RampLotInfo> RampLots { get; set; } = new List<RampLotInfo>();
    }

    /// <summary>
    /// A ramp lot of a product lot.
    /// </summary>
    public class RampLotInfo
    {
        public string LotNumber { get; set; }
        public bool IsClosed { get; set; }
        public string CreatedByUser { get; set; }
    }
}
