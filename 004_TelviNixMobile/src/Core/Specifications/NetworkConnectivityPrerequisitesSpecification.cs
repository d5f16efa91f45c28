/*
 * Requires the device to be online unless device config allows otherwise for the action. Add
 * passes offline when the add-new mode is Unnkown. Transfer and the unsolicited last-customer
 * action pass offline when the truck load type is offline-only. A missing config always fails, and
 * the error message is fixed.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class NetworkConnectivityPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly IDeviceConfigManager deviceConfigManager;

        public NetworkConnectivityPrerequisitesSpecification(INetworkStatusProvider networkStatusProvider,
                                                             IDeviceConfigManager deviceConfigManager)
        {
            this.networkStatusProvider = networkStatusProvider;
            this.deviceConfigManager = deviceConfigManager;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var deviceConfig = deviceConfigManager.Current;
            if (deviceConfig == null) return false;
            // ActionId must be set before calling; an id matching none of the cases simply
            // requires being online.
            switch (ActionId)
            {
                case (int) SystemActions.Add:
                    return deviceConfig.AddNewModeTAMobile7 == AddNewModeTAMobile7.Unnkown
                        || networkStatusProvider.IsOnline;
                case (int) SystemActions.Transfer:
                case (int) SystemActions.UnsolicitedLastCustomerAfterTransfer:
                    // For example, a Transfer on an offline device passes only with an OfflineOnly
                    // load type.
                    return deviceConfig.TruckLoadType == TruckLoadType.OfflineOnly
                        || networkStatusProvider.IsOnline;
                default:
                    return networkStatusProvider.IsOnline;
            }
        }

        public string LocalizedErrorMessage => LocalizableStrings.NetworkReachablePrerequisitesNotMetErrorMessage;
    }
}
