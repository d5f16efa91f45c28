/*
 * Row mapping for FormSetRules. Each rule ties a form set id and reference form id to a display
 * condition, filter strings and a specificity score. The filters cover action, sub-action, asset,
 * location, analyte, ownership, holder and use-state ids.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("FormSetRules")]
    public class FormSetRuleTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string DisplayCondition { get; set; }
        /// <summary>
        /// The filters are stored as strings rather than int columns, and no parsing happens in
        /// this class.
        /// </summary>
        public string ActionIdFilter { get; set; }
        public string AssetCatIdFilter { get; set; }
        public string AssetGroupIdFilter { get; set; }
        public string AssetTypeIdFilter { get; set; }
        public string SubActionIdFilter { get; set; }
        public string LocationIdFilter { get; set; }
        public string AnalyteIdFilter { get; set; }
        public int FormSetId { get; set; }
        public int ReferenceFormId { get; set; }
        public string AssetFamilyIdFilter { get; set; }
        public string OwnershipIdFilter { get; set; }
        public string HolderIdFilter { get; set; }
        public string UseStateIdFilter { get; set; }
        public int SpecificityScore { get; set; }
    }
}
