/*
 * One material line: its name, lot number, whole-number assigned quantity and quantity type.
 */
namespace TelviNix.Mobile.Models
{
    public class MaterialCodeQuantityLotLine
    {
        public int AssignedQuantity { get; set; }
        public MaterialQuantityType MaterialQuantityType { get; set; }
        public string MaterialName { get; set; }
        public string LotNumber { get; set; }
    }
}
