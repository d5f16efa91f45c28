/*
 * A delivery route's id, name and branch location id.
 */
namespace TelviNix.Mobile.Models
{
    public class DeliveryRoute
    {
        public int Id { get; set; }

        public string Name { get; set; }
        
        public int BranchLocationId { get; set; }
    }
}
