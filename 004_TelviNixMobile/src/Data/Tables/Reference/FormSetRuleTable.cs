/*
 * Maps the FormSetRules SQLite table, where each row ties a form set and a reference form or view
 * to a display condition, a set of filters and a specificity score.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("FormSetRules")]
public class FormSetRuleTable
{
    [PrimaryKey] public int Id { get; set; }

    public string DisplayCondition { get; set; }
    /// <summary>
    /// Every filter column is a string, unlike the integer FormSetId and ReferenceFormId, so a rule
    /// holds its filter criteria as text.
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
    public string ReferenceView { get; set; }
    public string AssetFamilyIdFilter { get; set; }
    public string OwnershipIdFilter { get; set; }
    public string HolderIdFilter { get; set; }
    public string UseStateIdFilter { get; set; }
    public int SpecificityScore { get; set; }
}
