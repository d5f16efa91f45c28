/*
 * Options carrying the list of custom asset infos to collect.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models;

public interface ICollectCaiOptions
{
    List<CollectCustomAssetInfo> CustomAssetInfos { get; set; }
}
