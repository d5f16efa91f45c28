/*
 * Whether a unit of measure takes decimal or whole-number values; the values are explicit.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum UnitOfMeasureDataTypes
    {
        Decimal = 0,
        Integer = 1
    }
}
