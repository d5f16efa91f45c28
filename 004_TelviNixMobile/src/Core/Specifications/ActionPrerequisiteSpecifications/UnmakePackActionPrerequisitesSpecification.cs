/*
 * Allows unmaking a pack only when the pack number custom asset info type exists. Otherwise it
 * sets a fixed message and fails. The action, the transfer request and ActionId play no part in
 * the result.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class UnmakePackActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;

        public UnmakePackActionPrerequisitesSpecification(
            CustomAssetInfoTypeRepository customAssetInfoTypeRepository)
        {
            this.customAssetInfoTypeRepository = customAssetInfoTypeRepository;
        }

        public int ActionId { private get; set; }
        
        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            if (HasRequiredCustomAssetInfoType)
            {
                return true;
            }

            // The message is set only on this path, so it stays null until the first failed check.
            this.LocalizedErrorMessage = LocalizableStrings.UnmakePackActionPrerequisitesNotMetErrorMessage;
            return false;

        }

        /// <summary>
        /// Unmaking a pack requires the pack number custom asset info type to exist.
        /// </summary>
        private bool HasRequiredCustomAssetInfoType => this.customAssetInfoTypeRepository.Exists(CustomAssetInfoTypeIds.PackNumber);

        /// <summary>
        /// Not cleared by a later success.
        /// </summary>
        public string LocalizedErrorMessage { get; private set; }
    }
}
