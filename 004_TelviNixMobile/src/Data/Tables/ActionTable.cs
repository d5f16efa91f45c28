/*
 * Row mapping for the Actions table, holding per-action flags plus AdditionalScreens and
 * GenericConfigJson, both kept as raw strings.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Actions")]
    public class ActionTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public bool CanSaveWithNoAssets { get; set; }
        public bool IsSavedWithNoAssets { get; set; }
        public bool SupportsContainers { get; set; }
        public string AdditionalScreens { get; set; }
        /// <summary>
        /// Null when the row has no transfer action id.
        /// </summary>
        public int? TransferActionId { get; set; }
        public string GenericConfigJson { get; set; }
    }
}
