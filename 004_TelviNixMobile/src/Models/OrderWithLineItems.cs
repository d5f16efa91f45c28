using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An order fetched from the server together with its lines (e.g. a branch transfer order).
    /// </summary>
    public class OrderWithLineItems : Order
    {
        public List<OrderLineItem> LineItems { get; set; } = new List<OrderLineItem>();
    }
}
