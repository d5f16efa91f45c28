/*
 * Maps the OrderItemOwnerFlags SQLite table, where each row is a flag with accounting, display and
 * print texts and an IsDefault marker.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("OrderItemOwnerFlags")]
public class OrderItemOwnerFlagTable
{
    [PrimaryKey] public int Id { get; set; }

    public string AccountingCode { get; set; }
    public string DisplayCode { get; set; }
    public string Description { get; set; }
    public string PrintDescription { get; set; }
    public bool IsDefault { get; set; }
}
