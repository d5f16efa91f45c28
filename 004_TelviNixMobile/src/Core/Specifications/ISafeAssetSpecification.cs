/*
 * Decides whether an asset entry qualifies for an action, taking a ship flag.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications;

public interface ISafeAssetSpecification
{
    bool IsSatisfiedBy(AssetEntry assetEntry, bool isShip, BaseAction action);
}
