/*
 * Chooses which validators apply to a custom asset info field based on its data type. It hands out
 * the two validators injected at construction.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Registries
{
    public class CustomAssetInfoFieldValidatorRegistry : ICustomAssetInfoFieldValidatorRegistry
    {
        private readonly ICustomAssetInfoFieldRequiredValidator customAssetInfoFieldRequiredValidator;
        private readonly ICustomAssetInfoFieldDateValidator customAssetInfoFieldDateValidator;

        public CustomAssetInfoFieldValidatorRegistry(
            ICustomAssetInfoFieldDateValidator customAssetInfoFieldDateValidator,
            ICustomAssetInfoFieldRequiredValidator customAssetInfoFieldRequiredValidator)
        {
            this.customAssetInfoFieldRequiredValidator = customAssetInfoFieldRequiredValidator;
            this.customAssetInfoFieldDateValidator = customAssetInfoFieldDateValidator;
        }


        /// <summary>
        /// Date and DateOnly fields get only the date validator, and every other type gets only the
        /// required validator, so a date field gets no required check from here. Each result is a
        /// one-element array that converts to the returned sequence through interface covariance.
        /// </summary>
        public IEnumerable<ICustomAssetInfoEntryValidator> GetValidatorsFor(CustomAssetInfoType cait)
        {
            if (cait.DataType == DataType.Date || cait.DataType == DataType.DateOnly)
            {
                return new ICustomAssetInfoFieldDateValidator[] { customAssetInfoFieldDateValidator };
            }
            else
            {
                return new ICustomAssetInfoFieldRequiredValidator[] { customAssetInfoFieldRequiredValidator };
            }
        }
    }
}
