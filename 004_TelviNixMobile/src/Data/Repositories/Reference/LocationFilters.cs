/*
 * Lowercase filter keys; unlike the capitalised LocationTypes names, these include all and limited
 * but have no sales entry.
 */
namespace TelviNix.Mobile.Data.Repositories.Reference;

internal static class LocationFilters
{
    public const string All = "all";
    public const string Branch = "branch";
    public const string Limited = "limited";
    public const string Reseller = "reseller";
    public const string Supplier = "supplier";
    public const string Truck = "truck";
}
