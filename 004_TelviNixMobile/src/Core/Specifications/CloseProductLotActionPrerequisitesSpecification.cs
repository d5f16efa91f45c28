/*
 * Prerequisite check for closing a product lot. The action may proceed only when the user details
 * from the config repository have a working location set; otherwise the fixed message asks for
 * one.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class CloseProductLotActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
		private readonly ConfigRepository configRepository;
        public CloseProductLotActionPrerequisitesSpecification(ConfigRepository configRepository)
        {
	        this.configRepository = configRepository;
        }

        public int ActionId { private get; set; }

		public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
		{
			var userDetails = configRepository.GetUserDetails();
			return userDetails.WorkingLocationId != null;
		}

		public string LocalizedErrorMessage => LocalizableStrings.WorkingLocationIsRequiredMessage;
	}
}
