/*
 * Names a unit of measure type and gives its reference unit's id.
 */
namespace TelviNix.Mobile.Models
{
    public class UnitOfMeasureType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ReferenceUnitOfMeasureId { get; set; }
    }
}
