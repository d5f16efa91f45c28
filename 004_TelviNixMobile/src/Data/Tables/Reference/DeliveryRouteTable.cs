/*
 * Maps the DeliveryRoutes SQLite table, where each row is a named route tied to a branch location
 * through BranchLocationId.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("DeliveryRoutes")]
public class DeliveryRouteTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }

    public int BranchLocationId { get; set; }
}
