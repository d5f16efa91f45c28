/*
 * Maps the Actions SQLite table, with one row of settings per action keyed by Id, including
 * container support and print template fields.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Actions")]
public class ActionTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
    public bool CanSaveWithNoAssets { get; set; }
    public bool IsSavedWithNoAssets { get; set; }
    public bool SupportsContainers { get; set; }
    public string AdditionalScreens { get; set; }
    /// <summary>
    /// TransferActionId and PrintTemplateType are nullable, so a row may leave either unset.
    /// </summary>
    public int? TransferActionId { get; set; }
    public string GenericConfigJson { get; set; }
    public string AllowedStatusesForLookup { get; set; }
    public string PrintTemplate { get; set; }
    public int? PrintTemplateType { get; set; }
}
