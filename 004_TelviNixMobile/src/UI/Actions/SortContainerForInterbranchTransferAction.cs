/*
 * Sort-container action for interbranch transfers that adds no state and overrides nothing of the
 * base except one flag.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public class SortContainerForInterbranchTransferAction : BaseSortContainerAction
    {
        public SortContainerForInterbranchTransferAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) 
                : base(action, config, state, geolocationService)
        {
        }

        /// <summary>
        /// Fixed at false, the opposite of the delivery variant, which sets this same flag to true.
        /// </summary>
        public override bool AllowsNotScannedsAndHardGoods => false;
    }
}
