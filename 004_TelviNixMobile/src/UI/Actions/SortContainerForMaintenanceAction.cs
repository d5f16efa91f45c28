/*
 * Sort-container action for maintenance whose members match the interbranch transfer variant,
 * since both set the same flag to false.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public class SortContainerForMaintenanceAction : BaseSortContainerAction
    {
        public SortContainerForMaintenanceAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) 
                : base(action, config, state, geolocationService)
        {
        }

        /// <summary>
        /// Fixed at false, while the constructor forwards all four dependencies to the base
        /// unchanged.
        /// </summary>
        public override bool AllowsNotScannedsAndHardGoods => false;
    }
}
