/*
 * Gathers the fill record data shown on a lot label, grouped by product with the assets listed
 * under each.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class LotLabelFillRecordDetails
    {
        public int? AssetFamilyId { get; set; }
        public string FillRecordUserName { get; set; }
        public string LocationStr { get; set; }
        public DateTime? LotCreationDate { get; set; }
        public string LotNumber { get; set; }
        public DateTime ProductionDate { get; set; }
        public Dictionary<int, string> CustomFillData { get; set; } = new Dictionary<int, string>();
        public List<LotLabelProductDetails> Products { get; set; } = new List<LotLabelProductDetails>();

        /// <summary>
        /// Counts assets across all products; each product's Assets list must be non-null, and with
        /// no products the count is 0.
        /// </summary>
        public int AssetCount => Products.Sum(p => p.Assets.Count);
    }
}
