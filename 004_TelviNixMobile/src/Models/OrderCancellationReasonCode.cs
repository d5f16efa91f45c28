namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A reason a driver may give for cancelling an order.
    /// </summary>
    public class OrderCancellationReasonCode
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
