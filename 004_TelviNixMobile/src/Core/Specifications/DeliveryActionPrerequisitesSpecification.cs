/*
 * Decides whether a delivery action may start. Device config must be loaded, and when paperless
 * delivery is enabled, the authenticated session must have an inventory location. The error
 * message differs for truck drivers and other users and is chosen from the user details each time
 * it is read.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class DeliveryActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly IDeviceConfigManager deviceConfigManager;
        private readonly ConfigRepository configRepository;

        public DeliveryActionPrerequisitesSpecification(IPreferencesManager preferencesManager,
                                                        IDeviceConfigManager deviceConfigManager,
                                                        ConfigRepository configRepository)
        {
            this.preferencesManager = preferencesManager;
            this.deviceConfigManager = deviceConfigManager;
            this.configRepository = configRepository;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var deviceConfig = deviceConfigManager.Current;
            // With paperless delivery off, the session is not consulted; a null session counts as
            // having no inventory location.
            return deviceConfig != null
                   && (!deviceConfig.IsPaperlessDeliveryFeatureEnabled
                       || preferencesManager.AuthenticationSession?.InventoryLocation != null);
        }

        public string LocalizedErrorMessage =>
            configRepository.GetUserDetails().IsTruckDriver
                ? LocalizableStrings.DeliveryPrerequisitesNotMetErrorMessage
                : LocalizableStrings.DeliveryPrerequisitesNotMetNonTruckDriverErrorMessage;
    }
}
