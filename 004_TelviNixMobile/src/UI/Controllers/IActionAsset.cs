/*
 * Asset as seen by an action: ids of missing property fields and its custom asset info list.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IActionAsset
    {
        List<int> MissingPropertyFieldIds { get; }

        List<CustomAssetInfo> CustomAssetInfoProperties { get; }
    }
}
