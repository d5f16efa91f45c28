/*
 * Accepts everything: each overload returns true without looking at its arguments, so any asset,
 * search result or use-state id satisfies any action, even when null.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class NoOpActionUseStateSpecification : IActionUseStateSpecification
    {
        public bool IsSatisfiedBy(Asset asset, IAction action)
        {
            return true;
        }

        public bool IsSatisfiedBy(AssetSearchResult asset, IAction action)
        {
            return true;
        }

        public bool IsSatisfiedBy(int? useStateId, IAction action)
        {
            return true;
        }
    }
}
