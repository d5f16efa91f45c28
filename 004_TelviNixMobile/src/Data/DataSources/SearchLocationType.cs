/*
 * Selects which location kinds a search covers; BranchAndTruck is a separate combined value.
 */
namespace TelviNix.Mobile.Data.DataSources;

public enum SearchLocationType
{
    All,
    Branch,
    Reseller,
    Supplier,
    Truck,
    BranchAndTruck
}
