/*
 * Capitalised location type names; Sales appears only here, not among the lowercase
 * LocationFilters keys.
 */
namespace TelviNix.Mobile.Data.Repositories.Reference;

internal static class LocationTypes
{
    public const string Branch = "Branch";
    public const string Reseller = "Reseller";
    public const string Supplier = "Supplier";
    public const string Truck = "Truck";
    public const string Sales = "Sales";
}
