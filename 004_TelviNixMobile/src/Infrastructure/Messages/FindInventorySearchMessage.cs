/*
 * A message carrying a location's id and name for an inventory search.
 */
namespace TelviNix.Mobile.Infrastructure.Messages
{
    public class FindInventorySearchMessage : IMessage
    {
        public int LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
