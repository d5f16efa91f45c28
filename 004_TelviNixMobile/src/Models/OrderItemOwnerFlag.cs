namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Owner flag of an order line (who owns the product delivered or returned).
    /// </summary>
    public class OrderItemOwnerFlag
    {
        public int Id { get; set; }
        public string AccountingCode { get; set; }
        public string DisplayCode { get; set; }
        public string Description { get; set; }
        public string PrintDescription { get; set; }
        public bool IsDefault { get; set; }
    }
}
