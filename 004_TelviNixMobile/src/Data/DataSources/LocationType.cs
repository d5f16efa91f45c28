/*
 * Enumerates five location kinds; All comes first, so it is the zero default.
 */
namespace TelviNix.Mobile.Data.DataSources
{
    public enum LocationType { All, Branch, Reseller, Supplier, Truck };
}
