using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class NetworkConnectivityPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly IDeviceConfigManager deviceConfigManager;

        public NetworkConnectivityPrerequisitesSpecification(INetworkStatusProvider networkStatusProvider, IDeviceConfigManager deviceConfigManager)
        {
            this.networkStatusProvider = networkStatusProvider;
            this.deviceConfigManager = deviceConfigManager;
        }

        public int ActionId { private get; set; }
        
        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var deviceConfig = this.deviceConfigManager.Current;
            if (deviceConfig is null)
            {
                return false;
            }
            
            // Cases are checked in order, so the guarded cases must come before the unguarded
            // Load, Transfer and Add cases. Any other action requires the device to be online.
            switch (ActionId)
            {
                // Load & TruckLoad require the online flag for getting transfer lookup info
                // We already guard against edits without online for Load but not for Transfer edits so adding extra check
                case LegacyActionIds.Load or LegacyActionIds.Transfer when deviceConfig.TruckLoadType != TruckLoadTypes.Offline:
                // Add could potentially be a transfer based on the TAMobile7 Add Type and will then need the online flag
                case LegacyActionIds.Add when deviceConfig.AddNewModeTAMobile7 != TAMobile7AddNewModes.WithoutLookup:
                    return networkStatusProvider.IsOnline;
                case LegacyActionIds.Load or LegacyActionIds.Transfer:
                case LegacyActionIds.Add:
                    return true;
                default:
                    return networkStatusProvider.IsOnline;
            }
        }

        /// <summary>
        /// The same message is returned whatever the outcome.
        /// </summary>
        public string LocalizedErrorMessage => LocalizableStrings.NetworkReachablePrerequisitesNotMetErrorMessage;
    }
}
