/*
 * Requires the user details from configuration to carry a working location id. The check and its
 * fixed message ignore the action, the transfer request and ActionId.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class WorkingLocationRequiredPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly ConfigRepository configRepository;

        public WorkingLocationRequiredPrerequisitesSpecification(ConfigRepository configRepository)
        {
            this.configRepository = configRepository;
        }

        public int ActionId { private get; set; }

        /// <summary>
        /// User details are read on every call, so a newly set working location is picked up at
        /// once.
        /// </summary>
        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest) => this.configRepository.GetUserDetails().WorkingLocationId.HasValue;

        public string LocalizedErrorMessage => LocalizableStrings.WorkingLocationIsRequiredMessage;
    }
}
