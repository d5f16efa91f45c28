/*
 * Checks use state for analysis actions by handing every overload, unchanged, to a wrapped
 * ActionUseStateSpecification. Its answers for an asset, a search result or a bare use-state id
 * therefore match that specification exactly.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.Core.Specifications
{
    public class AnalysisActionUseStateSpecification : IActionUseStateSpecification
    {
        /// <summary>
        /// This is the shared inner specification, and each of the three overloads returns its
        /// result without adding any condition.
        /// </summary>
        private readonly ActionUseStateSpecification actionUseStateSpecification;

        public AnalysisActionUseStateSpecification(
            ActionUseStateSpecification actionUseStateSpecification,
            PaperlessDeliveryAssetDirectionEvaluator assetEvaluator)
        {
            this.actionUseStateSpecification = actionUseStateSpecification;
        }

        public bool IsSatisfiedBy(Asset asset, IAction action)
        {
            return actionUseStateSpecification.IsSatisfiedBy(asset, action);
        }

        public bool IsSatisfiedBy(AssetSearchResult asset, IAction action)
        {
            return actionUseStateSpecification.IsSatisfiedBy(asset, action);
        }

        public bool IsSatisfiedBy(int? useStateId, IAction action)
        {
            return actionUseStateSpecification.IsSatisfiedBy(useStateId, action);
        }
    }
}
