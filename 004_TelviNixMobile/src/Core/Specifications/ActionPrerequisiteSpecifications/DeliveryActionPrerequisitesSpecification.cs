/*
 * Decides whether a delivery action may start. With no device configuration the check fails, and
 * with paperless delivery turned off it passes. Otherwise it needs every configured custom info
 * item for the session's inventory location or truck, and then an inventory location on the
 * session. Failures set a specific message where one applies. When no message was set, the getter
 * falls back to a message chosen by whether the user is a truck driver.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class DeliveryActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly ConfigRepository configRepository;
        private readonly INetworkStatusProvider networkStatusProvider;

        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Holds the message from the last failed check. It stays empty until a check sets it, and
        /// the getter fills it with the role-based fallback when empty.
        /// </summary>
        private string errorMessage;

        public DeliveryActionPrerequisitesSpecification(
            IPreferencesManager preferencesManager,
            IDeviceConfigManager deviceConfigManager,
            INetworkStatusProvider networkStatusProvider,
            ConfigRepository configRepository
            )
        {
            this.preferencesManager = preferencesManager;
            this.configRepository = configRepository;
            this.networkStatusProvider = networkStatusProvider;  
            
            // The configuration is read once here, so a later change to the manager's current
            // configuration is not seen by this instance.
            this.deviceConfig = deviceConfigManager.Current;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            if (this.deviceConfig == null)
            {
                // Fails without setting a message, so the role-based fallback is what callers
                // read.
                return false;
            }
            
            if (!this.deviceConfig.IsPaperlessDeliveryFeatureEnabled)
            {
                return true;
            }

            if (!RequiredPodCustomInfoPresent())
            {
                return false;
            }
            
            // Reached only after the custom info checks pass. A missing session or location fails
            // with the fallback message.
            return preferencesManager.AuthenticationSession?.InventoryLocation is not null;
        }

        private bool RequiredPodCustomInfoPresent()
        {
            var missingFields = new List<string>();

            if (deviceConfig.CustomInfoTypesRequiredForPodDelivery.HasValue())
            {
                // Prefers the inventory location and uses the truck only when the session has no
                // inventory location.
                var location = this.preferencesManager.AuthenticationSession.InventoryLocation ?? this.preferencesManager.AuthenticationSession.Truck;
                var customInfoRepository = IoC.Resolve<ICustomInfoRepository>();
                
                // Empty entries are dropped, so "12,,34" gives [12, 34]. An entry that is not a
                // number makes Convert.ToInt32 throw.
                List<int> customInfoTypesRequiredForPod = this.deviceConfig.CustomInfoTypesRequiredForPodDelivery
                    .Split(',', StringSplitOptions.RemoveEmptyEntries)
                    .Where(x => x.HasValue())
                    .Select(s => Convert.ToInt32(s))
                    .ToList();

                // A missing location fails at once with its own message, before any field is
                // looked up.
                if (location is null)
                {
                    this.LocalizedErrorMessage = LocalizableStrings.TruckOrBranchInventoryLocationRequired;
                    return false;
                }

                // Track in a separate list of missing fields, as the error messaging is different

                if (customInfoTypesRequiredForPod.Contains(CustomInfo.KnownTypes.DeliveryCounter))
                {
                    var deliveryCounter = customInfoRepository.GetByItemIdAndTypeId(location.TId, CustomInfo.KnownTypes.DeliveryCounter).FirstOrDefault();
                    // Counts as missing when no record exists or its IntegerValue is null.
                    if (deliveryCounter is not {IntegerValue: not null})
                    {
                        missingFields.Add(LocalizableStrings.DeliveryCounter);
                    }
                    else if (location.Type.GetValueOrDefault() != LocationType.Truck && this.networkStatusProvider.IsOffline)
                    {
                        // A counter on a location that is not a truck also needs the device to be
                        // online. This returns at once, so the sales point check is skipped.
                        this.LocalizedErrorMessage = LocalizableStrings.NetworkReachablePrerequisitesNotMetErrorMessage;
                        return false;
                    }
                }

                if (customInfoTypesRequiredForPod.Contains(CustomInfo.KnownTypes.SalesPointIdentifier))
                {
                    var salesPointIdentifier = customInfoRepository.GetByItemIdAndTypeId(location.TId, CustomInfo.KnownTypes.SalesPointIdentifier).FirstOrDefault();
                    // Counts as missing when no record exists or its Value is empty.
                    if (salesPointIdentifier is null || !salesPointIdentifier.Value.HasValue())
                    {
                        missingFields.Add(LocalizableStrings.SalesPointIdentifier);
                    }
                }
            }

            if (missingFields.Any())
            {
                // Both missing field names are joined with ", " into one message, so the user sees
                // every gap at once.
                this.LocalizedErrorMessage = LocalizableStrings.RequiredPodDeliveryFieldsMissing.FormatUsing(string.Join(", ", missingFields));
                return false;
            }

            return true;
        }

        public string LocalizedErrorMessage
        {
            get
            {
                // The fallback is cached once computed, so later reads return it without querying
                // user details again.
                if (!this.errorMessage.HasValue())
                {
                    this.errorMessage = this.configRepository.GetUserDetails().IsTruckDriver
                        ? LocalizableStrings.DeliveryPrerequisitesNotMetErrorMessage
                        : LocalizableStrings.DeliveryPrerequisitesNotMetNonTruckDriverErrorMessage;
                }
                
                return this.errorMessage;
            }
            private set => this.errorMessage = value;
        }
    }
}
