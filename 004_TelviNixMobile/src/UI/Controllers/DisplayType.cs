/*
 * Grouping choice for displayed items: by product code or by location.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum DisplayType
    {
        ByProductCode,
        ByLocation
    }
}
