/*
 * Sort-container action for delivery that adds no state of its own and changes only one flag of
 * the base action.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public class SortContainerForDeliveryAction : BaseSortContainerAction
    {
        public SortContainerForDeliveryAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
                : base(action, config, state, geolocationService)
        {
        }

        /// <summary>
        /// Fixed at true, unlike the interbranch transfer and maintenance variants in this
        /// document.
        /// </summary>
        public override bool AllowsNotScannedsAndHardGoods => true;
    }
}
