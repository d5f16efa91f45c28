/*
 * Maps RecordWorkOrders, whose only column is the work order id, unique as the primary key.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live
{
    [Table("RecordWorkOrders")]
    public class RecordWorkOrderTable
    {
        [PrimaryKey]
        public int WorkOrderId { get; set; }
    }
}
