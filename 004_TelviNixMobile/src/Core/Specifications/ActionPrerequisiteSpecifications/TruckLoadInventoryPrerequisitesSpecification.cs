/*
 * Requires an inventory location on the current authentication session, and a missing session
 * counts as not satisfied. On first read, the error message is chosen by whether the user is a
 * truck driver, and it is then cached for the life of the instance.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class TruckLoadInventoryPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        /// <summary>
        /// Cache for the role-based message built by the getter.
        /// </summary>
        private string errorMessage;
        private readonly IPreferencesManager preferencesManager;
        private readonly ConfigRepository configRepository;

        public int ActionId { private get; set; }

        public TruckLoadInventoryPrerequisitesSpecification(
            IPreferencesManager preferencesManager,
            ConfigRepository configRepository)
        {
            this.preferencesManager = preferencesManager;
            this.configRepository = configRepository;
        }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            // The null-conditional makes a null session return false instead of throwing.
            return preferencesManager.AuthenticationSession?.InventoryLocation is not null;
        }

        public string LocalizedErrorMessage
        {
            get
            {
                // User details are queried only on the first read. Later reads return the cached
                // text even if the user's role changes.
                if (!this.errorMessage.HasValue())
                {
                    this.errorMessage = this.configRepository.GetUserDetails().IsTruckDriver
                        ? LocalizableStrings.TruckInventoryPrerequisitesNotMetErrorMessage
                        : LocalizableStrings.TruckInventoryPrerequisitesNotMetNonTruckDriverErrorMessage;
                }
                
                return this.errorMessage;
            }
            private set => this.errorMessage = value;
        }
    }
}
