/*
 * Maps the Locations SQLite table, where each row holds one location's identifying strings, sort
 * order and permission type.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Locations")]
public class LocationTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Str { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }
    public int SortOrder { get; set; }
    public string LotNumberId { get; set; }
    public string DeliveryId { get; set; }
    public int PermissionType { get; set; }
    /// <summary>
    /// This column is nullable, so a location may have no address.
    /// </summary>
    public int? AddressId { get; set; }
}
