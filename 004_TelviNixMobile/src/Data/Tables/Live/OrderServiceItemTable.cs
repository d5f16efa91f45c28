using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// A service line of an order.
/// </summary>
[Table("OrderServiceItems")]
public class OrderServiceItemTable
{
    [PrimaryKey] public int Id { get; set; }
    public int OrderId { get; set; }
    public int ServiceProductCodeId { get; set; }
    public decimal? AccountingLineNumber { get; set; }
    public int OrderQuantity { get; set; }
    public decimal? UnitPrice { get; set; }
    public decimal? TaxRate { get; set; }
    public string Currency { get; set; }
    public string Comments { get; set; }
}
