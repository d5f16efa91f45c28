/*
 * Maps a ServiceProductCodes row keyed by Id. SubActionId is null when no sub-action is stored,
 * and IsHardGoodsRequired is a flag held per code.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    [Table("ServiceProductCodes")]
    public class ServiceProductCodeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? SubActionId { get; set; }
        public bool IsHardGoodsRequired { get; set; }
    }
}
