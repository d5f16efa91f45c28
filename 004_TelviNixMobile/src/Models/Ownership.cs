/*
 * An ownership choice with its id, name, default flag and ownership type.
 */
namespace TelviNix.Mobile.Models
{
    public class Ownership
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }

        public OwnershipTypes OwnershipTypeId { get; set; }
    }
}
