/*
 * Prerequisite check for the make-bundle action. It needs at least one custom asset info option of
 * the BundleQuantity type. The action built from the mobile action must also have a dynamic form
 * configured for that type. The checks run in that order and the first failure sets
 * LocalizedErrorMessage. A success does not clear the message, so read it only after IsSatisfied
 * returns false.
 */
using System.Linq;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class MakeBundleActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
        private readonly IGeolocationServiceFactory geolocationServiceFactory;

        public MakeBundleActionPrerequisitesSpecification(
            CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository,
            IGeolocationServiceFactory geolocationServiceFactory,
            FormFieldRepository formFieldRepository)
        {
            this.customAssetInfoOptionsRepository = customAssetInfoOptionsRepository;
            this.geolocationServiceFactory = geolocationServiceFactory;
        }

        public int ActionId { private get; set; }
        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
	        if(!HasRequiredCustomAssetInfo)
            {
                LocalizedErrorMessage = LocalizableStrings.MakeBundleActionPrerequisitesNotMetErrorMessage;
		        return false;
	        }
            if(!HasRequiredDynamicFormDefined(mobileAction))
            {
                LocalizedErrorMessage = LocalizableStrings.MakeBundleActionPrequisiteMissingFormMessage;
                return false;
            }

            return true;
		}
        /// <summary>
        /// Evaluated on each access, so the repository is queried every time.
        /// </summary>
        bool HasRequiredCustomAssetInfo => customAssetInfoOptionsRepository
            .GetOptionsByTypeId(CustomAssetInfoTypeIds.BundleQuantity)
            .Any();
        /// <summary>
        /// Builds a full action through ActionFactory, with a new geolocation service on each call,
        /// only to ask about its form configuration.
        /// </summary>
        bool HasRequiredDynamicFormDefined(MobileAction mobileAction) => ActionFactory
            .Create(mobileAction, geolocationServiceFactory.Create())
            .HasDynamicFormConfiguredFor(CustomAssetInfoTypeIds.BundleQuantity);

		public string LocalizedErrorMessage { get; private set; }
	}
}
