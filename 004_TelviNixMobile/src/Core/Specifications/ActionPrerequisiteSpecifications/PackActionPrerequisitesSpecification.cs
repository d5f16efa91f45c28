/*
 * Checks that the reference data needed for packing exists. There must be at least one pack
 * quantity option, every pack quantity option must store an integer value, and a pack number
 * custom asset info type must exist. The checks run in that order, and the first failure sets its
 * own message. The options are fetched from the repository twice per call, once for each property
 * that needs them.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class PackActionPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;

        public PackActionPrerequisitesSpecification(CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository, CustomAssetInfoTypeRepository customAssetInfoTypeRepository)
        {
            this.customAssetInfoOptionsRepository = customAssetInfoOptionsRepository;
            this.customAssetInfoTypeRepository = customAssetInfoTypeRepository;
        }

        public int ActionId { get; set; }
        
        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            if (HasPackQuantityOptions == false)
            {
                this.LocalizedErrorMessage = LocalizableStrings.PackPrerequisitesPackQuantityIsRequiredErrorMessage;
                return false;
            }

            // Reached only when options exist. It fails if any option's ValueToStore gives no
            // integer through ToInvariantNullableInteger, for example "abc".
            if (HasNonNumericPackQuantity)
            {
                this.LocalizedErrorMessage = LocalizableStrings.PackPrerequisitesNonNumericPackQuantityOptionsErrorMessage;
                return false;
            }

            // Checked last, so a missing pack number is reported only once the quantity options
            // are valid.
            if (HasPackNumber == false)
            {
                this.LocalizedErrorMessage = LocalizableStrings.PackPrerequisitesPackNumberIsRequiredErrorMessage;
                return false;
            }

            return true;
        }

        private bool HasPackQuantityOptions
        {
            get
            {
                var packQuantityOptions = this.customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.PackQuantity);
                // None() == false means at least one option is present.
                return packQuantityOptions.None() == false;
            }
        }
        
        private bool HasNonNumericPackQuantity
        {
            get
            {
                var packQuantityOptions = this.customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.PackQuantity);
                return packQuantityOptions.Any(o => o.ValueToStore.ToInvariantNullableInteger().HasValue == false);
            }
        }

        /// <summary>
        /// True when the pack number type is present in the repository.
        /// </summary>
        private bool HasPackNumber => this.customAssetInfoTypeRepository.DoesNotExist(CustomAssetInfoTypeIds.PackNumber) == false;

        /// <summary>
        /// Set only by a failed check and not cleared by a later success.
        /// </summary>
        public string LocalizedErrorMessage { get; private set; }
    }
}
