/*
 * Holds an original owner's numeric id and its name.
 */
namespace TelviNix.Mobile.Models
{
    public class OriginalOwner
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
