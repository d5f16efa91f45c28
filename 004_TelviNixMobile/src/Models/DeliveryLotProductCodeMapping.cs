/*
 * Links a lot number within a trip to a product code or hard good product code id, with a mapping
 * type and a creation time.
 */
using System;

namespace TelviNix.Mobile.Models
{
    public class DeliveryLotProductCodeMapping
    {
        public int Id { get; set; }

        public string TripNumber { get; set; }

        public string LotNumber { get; set; }

        public int? ProductCodeId { get; set; }
        public int? HardGoodProductCodeId { get; set; }

        public DeliveryLotProductCodeMappingType MappingType { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
