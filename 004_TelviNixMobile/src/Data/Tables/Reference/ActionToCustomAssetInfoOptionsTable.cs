/*
 * Maps the ActionToCustomAssetInfoOptions SQLite table, which links an action to a custom asset
 * info type and one of its options under a separate Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("ActionToCustomAssetInfoOptions")]
public class ActionToCustomAssetInfoOptionsTable
{
    [PrimaryKey]
    public int Id { get; set; }
    
    public int ActionId { get; set; }
    public int CustomAssetInfoTypeId { get; set; }
    public int CustomAssetInfoOptionId { get; set; }
}
