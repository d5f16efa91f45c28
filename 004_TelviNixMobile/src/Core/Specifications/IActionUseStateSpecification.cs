/*
 * Checks whether a use state is allowed for an action, given an asset, a search result or a
 * nullable use-state id.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications;

public interface IActionUseStateSpecification
{
    bool IsSatisfiedBy(Asset asset, IAction action);
    bool IsSatisfiedBy(AssetSearchResult asset, IAction action);
    bool IsSatisfiedBy(int? useStateId, IAction action);
}
