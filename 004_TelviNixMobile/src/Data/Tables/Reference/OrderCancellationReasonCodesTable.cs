/*
 * Maps the OrderCancellationReasonCodes SQLite table, where each row holds a cancellation reason
 * code and its description under an Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("OrderCancellationReasonCodes")]
public class OrderCancellationReasonCodesTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Code { get; set; }
    public string Description { get; set; }
}
