/*
 * Applies use-state rules to delivery actions only where they matter and otherwise defers to a
 * wrapped ActionUseStateSpecification. Each overload lets null input and branch-transfer
 * deliveries pass at once. The Asset overload also passes deliveries whose asset the evaluator
 * does not ship as a standard asset. Non-delivery actions always reach the inner check.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.Core.Specifications
{
    public class DeliveryActionUseStateSpecification : IActionUseStateSpecification
    {
        private readonly ActionUseStateSpecification actionUseStateSpecification;
        /// <summary>
        /// Only the Asset overload consults this.
        /// </summary>
        private readonly PaperlessDeliveryAssetDirectionEvaluator assetEvaluator;

        public DeliveryActionUseStateSpecification(
            ActionUseStateSpecification actionUseStateSpecification,
            PaperlessDeliveryAssetDirectionEvaluator assetEvaluator)
        {
            this.actionUseStateSpecification = actionUseStateSpecification;
            this.assetEvaluator = assetEvaluator;
        }

        public bool IsSatisfiedBy(Asset asset, IAction action)
        {
            // Missing input counts as satisfied rather than blocking the action.
            if(asset == null || action == null)
            {
                return true;
            }

            // This is null for non-delivery actions, which then skip both exemptions.
            var deliveryAction = action as BaseDeliveryAction;

            if(deliveryAction != null)
            {
                // When branch transfer the state doesn't matter
                if(deliveryAction.IsBranchTransfer || !this.assetEvaluator.IsShipForStandardAsset(asset, deliveryAction))
                {
                    // For example, a delivery that is not a branch transfer, but whose asset
                    // IsShipForStandardAsset rejects, returns true here and never reaches the
                    // inner check.
                    return true;
                }
            }

            return actionUseStateSpecification.IsSatisfiedBy(asset, action);
        }

        public bool IsSatisfiedBy(AssetSearchResult asset, IAction action)
        {
            if(asset == null || action == null)
            {
                return true;
            }

            var deliveryAction = action as BaseDeliveryAction;

            if(deliveryAction != null &&
               deliveryAction.IsBranchTransfer)
            {
                return true;
            }

            return this.actionUseStateSpecification.IsSatisfiedBy(asset, action);
        }

        /// <summary>
        /// Like a search result, a bare use state skips the check only for branch transfers.
        /// </summary>
        public bool IsSatisfiedBy(int? useStateId, IAction action)
        {
            if(useStateId == null || action == null)
            {
                return true;
            }

            // Non-delivery actions fail this pattern and fall through to the inner check.
            if(action is BaseDeliveryAction { IsBranchTransfer: true })
            {
                return true;
            }

            return this.actionUseStateSpecification.IsSatisfiedBy(useStateId, action);
        }
    }
}
