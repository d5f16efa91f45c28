/*
 * Describes the working-location picker modal view: a searchable list, write-only instruction text
 * and a switch that enables location selection.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface ISetWorkingLocationAdapter : IModalAdapter, IRequireNetworkConnectivity
    {
        ISearchableListComponentAdapter SearchableListComponent { get; }
        string Instructions { set; }
        bool LocationSelectionEnabled { set; }
    }
}
