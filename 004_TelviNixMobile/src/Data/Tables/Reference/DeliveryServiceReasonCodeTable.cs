/*
 * Maps the DeliveryServiceReasonCodes SQLite table, where each row holds a code and its
 * description under an Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("DeliveryServiceReasonCodes")]
public class DeliveryServiceReasonCodeTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Code { get; set; }
    public string Description { get; set; }
}
