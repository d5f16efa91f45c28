/*
 * Item selection modal that shows string-pair data rows and a searchable list, with optional
 * measurement collection and a must-select flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectItemAdapter : IModalAdapter
{
	List<(string, string)> DataRows { set; }
	bool CollectMeasurement { set; }
	ICollectMeasurementComponentAdapter CollectMeasurementComponent { get; }
	ISearchableListComponentAdapter SearchableListComponent { get; }
	string MeasurementLabel { set; }
	bool MustSelectItem { set; }
}
