/*
 * View for looking up assets by department, offering scan and key-in actions and a component that
 * shows the results.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetDepartmentLookupAdapter : IActionAdapter
{
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    IAssetDepartmentLookupComponentAdapter AssetDepartmentLookupComponent { get; }
}
