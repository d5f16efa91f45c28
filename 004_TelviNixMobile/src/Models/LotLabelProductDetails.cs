/*
 * One product on a lot label: its code, expiration date, volume with unit, and the assets of that
 * product.
 */
using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class LotLabelProductDetails
    {
        public DateTime ExpirationDate { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public string ProductCodeDescription { get; set; }
        public decimal Volume { get; set; }
        public string VolumeUnitOfMeasure { get; set; }
        public List<LotLabelAssetDetails> Assets { get; set; } = new List<LotLabelAssetDetails>();
    }
}
