/*
 * Maps the OrderAssets SQLite table, where each row links an AssetId to an OrderId with its
 * TrackNum, CrossRef and ProductCodeId values.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;

namespace TelviNix.Mobile.Data.Tables;

[Table("OrderAssets")]
public class OrderAssetsTable
{
    [PrimaryKey] public int Id { get; set; }

    public int OrderId { get; set; }
    public int AssetId { get; set; }
    public string TrackNum { get; set; }
    public string CrossRef { get; set; }
    public int ProductCodeId { get; set; }
}
