using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// One analyte of a post-fill rule: a typed value passes within LowerRange and UpperRange, a
    /// picked one when it is in ValidValueList. UnitOfMeasure and ValidValueList are pipe-separated.
    /// </summary>
    public class PostFillAnalyteTypeRuleAnalytes : ISelectableItem
    {
        public int Id { get; set; }
        public int AnalyteId { get; set; }
        public int RuleId { get; set; }
        public bool IsRequired { get; set; }
        public decimal LowerRange { get; set; }
        public decimal UpperRange { get; set; }
        public string ValidValueList { get; set; }
        public string UnitOfMeasure { get; set; }
        public List<AnalyticInstrument> Instruments { get; set; }
        public PostFillAnalyteType AnalyteType { get; set; }

        public int? ItemId => AnalyteId;
        public string ItemDisplayName => AnalyteType?.Name;
        public string ItemDescription => null;

        /// <summary>
        /// The units of the analyte, one item each.
        /// </summary>
        public List<ISelectableItem> UnitOfMeasureSelectableItem => Split(UnitOfMeasure)
            .Select((uom, index) => (ISelectableItem)new AnalyteSelectableUom { ItemId = index, ItemDisplayName = uom })
            .ToList();

        /// <summary>
        /// The values of the analyte type to pick from, one item each.
        /// </summary>
        public List<ISelectableItem> AnalyteTypeValueList => Split(AnalyteType?.ValueList)
            .Select((value, index) => (ISelectableItem)new AnalyteSelectableValue { ItemId = index, ItemDisplayName = value })
            .ToList();

        private static string[] Split(string values)
        {
            return values?.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
        }
    }
}
