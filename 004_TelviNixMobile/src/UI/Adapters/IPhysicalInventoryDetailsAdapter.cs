/*
 * Physical inventory details view. It shows a location name and exposes audit type and use state
 * rows.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPhysicalInventoryDetailsAdapter : IActionAdapter
{
    string? LocationName { set; }
    ISearchableRowComponentAdapter? AuditTypeRow { get; }
    ISearchableRowComponentAdapter? UseStateRow { get; }
}
