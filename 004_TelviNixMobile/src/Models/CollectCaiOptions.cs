/*
 * Controller options carrying the custom asset info values to collect.
 */
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Models;

public class CollectCaiOptions : IControllerOptions, ICollectCaiOptions
{
    public List<CollectCustomAssetInfo> CustomAssetInfos { get; set; }
}
