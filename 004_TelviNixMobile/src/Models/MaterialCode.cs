/*
 * A material code with its id, name, description and lot number.
 */
namespace TelviNix.Mobile.Models
{
    public class MaterialCode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LotNumber { get; set; }
    }
}
