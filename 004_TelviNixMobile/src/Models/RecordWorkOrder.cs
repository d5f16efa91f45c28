namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A work order fulfilled on this device.
    /// </summary>
    public class RecordWorkOrder
    {
        public int WorkOrderId { get; set; }
    }
}
