/*
 * Department picker modal built on a searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectDepartmentAdapter : IModalAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
