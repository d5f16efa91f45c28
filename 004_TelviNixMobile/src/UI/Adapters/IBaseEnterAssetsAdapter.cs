/*
 * Base view for entering assets, which shows value rows alongside an asset entry component.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseEnterAssetsAdapter : IActionAdapter
{
    IEnumerable<IValueRow> Rows { set; }
    IEnterAssetsComponentAdapter EnterAssetsComponent { get; }
}
