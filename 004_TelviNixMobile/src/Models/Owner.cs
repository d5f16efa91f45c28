/*
 * Holds an owner's id together with its owner flag text.
 */
namespace TelviNix.Mobile.Models
{
    public class Owner
    {
        public int Id { get; set; }

        public string OwnerFlag { get; set; }
    }
}
