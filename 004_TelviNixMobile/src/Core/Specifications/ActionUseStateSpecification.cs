/*
 * Checks whether an asset's use state is permitted for an action, using the allowed use states
 * that the data cache holds for that action. Three IsSatisfiedBy overloads take an Asset, a search
 * result or a bare use-state id. Each treats a null input as satisfied and then calls the shared
 * Validate step. The factory picks either this cached check or a permit-all specification, based
 * on a device setting, the action kind and whether the entry is a return.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using ActionType = TelviNix.Mobile.UI.Actions.ActionType;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ActionUseStateSpecification : IActionUseStateSpecification
    {
        private readonly IDataCache dataCache;

        public ActionUseStateSpecification(IDataCache dataCache)
        {
            this.dataCache = dataCache;
        }

        public bool IsSatisfiedBy(Asset? asset, IAction? action)
        {
            if (asset is null || action is null)
                return true;

            return Validate(asset.UseStateId, action.ActionId, action.IsBranchTransfer);
        }

        public bool IsSatisfiedBy(AssetSearchResult? asset, IAction? action)
        {
            if (asset is null || action is null)
                return true;

            return Validate(asset.UseStateId, action.ActionId, action.IsBranchTransfer);
        }

        public bool IsSatisfiedBy(int? useStateId, IAction? action)
        {
            if (useStateId is null || action is null)
                return true;

            return Validate(useStateId.Value, action.ActionId, action.IsBranchTransfer);
        }

        private bool Validate(int useStateId, int actionId, bool isBranchTransfer)
        {
            // The delivery action used as a branch transfer is checked against the Order delivery
            // action's use states.
            var deliveryActionId = actionId == (int)ActionType.BranchTransfer && isBranchTransfer ? (int)BaseDeliveryActionType.Order : actionId;
            var allowedUseStates = dataCache.GetAllowedUseStatesForAction(deliveryActionId);
            // An action with no allowed use states configured accepts any use state; otherwise the
            // id must be in the list. Example: allowed {2, 5} accepts 5 and rejects 3.
            return allowedUseStates.None() || allowedUseStates.Contains(useStateId);
        }
    }

    public static class ActionUseStateSpecificationFactory
    {
        /// <summary>
        /// The device setting is consulted first, so with validation switched off every action gets
        /// the permit-all specification and isReturn is never looked at.
        /// </summary>
        public static IActionUseStateSpecification SpecificationFor(IAction action, bool isReturn)
        {
            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();

            // In this case the permit-all specification comes from the container, while the later
            // cases construct it directly.
            if (!deviceConfigManager.Current.ValidateAssetUseStateOnTAMobile7)
                return IoC.Resolve<AllUseStatesAllowedSpecification>();

            // Use state validation is disabled, when an existing asset is re-entered via a return action.
            if (action is BaseDeliveryAction && isReturn)
                return new AllUseStatesAllowedSpecification();

            // Use state validation is disabled for field service actions
            var actionTypeId = (ActionType)action.ActionId;
            // The cast accepts any ActionId value; an id matching no special case falls through to
            // the cached check.
            if (actionTypeId == ActionType.FieldServiceIssue)
                return new AllUseStatesAllowedSpecification();
            
            // Resolved from the container, which supplies its IDataCache.
            return IoC.Resolve<ActionUseStateSpecification>();
        }
    }

    /// <summary>
    /// Permit-all variant: every overload returns true for any input, nulls included.
    /// </summary>
    public class AllUseStatesAllowedSpecification : IActionUseStateSpecification
    {
        public bool IsSatisfiedBy(Asset? asset, IAction? action)
        {
            return true;
        }

        public bool IsSatisfiedBy(AssetSearchResult? asset, IAction? action)
        {
            return true;
        }

        public bool IsSatisfiedBy(int? useStateId, IAction? action)
        {
            return true;
        }
    }
}
