/*
 * Refers to a unit of measure by its code string only.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class UnitOfMeasureReference
    {
        public string Code { get; set; }
    }
}
