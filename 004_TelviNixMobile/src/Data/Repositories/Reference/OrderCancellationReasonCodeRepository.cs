/*
 * Reads order cancellation reason codes from the reference database. The shared base class runs
 * the queries, and ConvertToModel turns each row into a model holding its id, code and
 * description.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class OrderCancellationReasonCodeRepository : BaseRepository<OrderCancellationReasonCodesTable, OrderCancellationReasonCode>
{
    public OrderCancellationReasonCodeRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    protected override OrderCancellationReasonCode ConvertToModel(OrderCancellationReasonCodesTable table)
    {
        return new OrderCancellationReasonCode
        {
            Id = table.Id,
            Code = table.Code,
            Description = table.Description
        };
    }
}
