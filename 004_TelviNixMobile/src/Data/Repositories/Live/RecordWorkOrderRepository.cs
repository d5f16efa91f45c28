/*
 * Records which work orders were fulfilled on this device as one live-database row per work order
 * id. Insert skips ids already stored, and GetIdsOfWorkOrdersFulfilledOnThisDevice returns every
 * stored id.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class RecordWorkOrderRepository : BaseRepository<RecordWorkOrderTable, RecordWorkOrder>
{
    public RecordWorkOrderRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }

    public List<int> GetIdsOfWorkOrdersFulfilledOnThisDevice()
    {
        return GetAll().Select(rwo => rwo.WorkOrderId).ToList();
    }

    protected override RecordWorkOrder ConvertToModel(RecordWorkOrderTable table)
    {
        return new RecordWorkOrder
        {
            WorkOrderId = table.WorkOrderId
        };
    }

    /// <summary>
    /// Checks for an existing row first, so repeated calls with the same id add only one row
    /// through this method.
    /// </summary>
    public void Insert(int workOrderId)
    {
        var item = GetFirstItem<RecordWorkOrderTable>(rwo => rwo.WorkOrderId == workOrderId);

        if (item == null)
            Insert(new RecordWorkOrderTable { WorkOrderId = workOrderId });
    }
}
