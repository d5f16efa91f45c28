/*
 * Describes the truck-picker modal view: a searchable list, write-only instruction text and a
 * switch that enables truck selection.
 */
namespace TelviNix.Mobile.UI.Adapters
{
	public interface IDrawerSelectTruckAdapter : IModalAdapter, IRequireNetworkConnectivity
	{
		ISearchableListComponentAdapter SearchableListComponent { get; }
		string Instructions { set; }
		bool TruckSelectionEnabled { set; }
	}
}
