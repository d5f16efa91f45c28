/*
 * Chooses the validators for a key field by the data type of its asset info type. Date and
 * date-only types get only the date check, and every other type gets only the required check.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Registries
{
    public class KeyFieldValidatorRegistry : IKeyFieldValidatorRegistry
    {
        private readonly IKeyFieldRequiredValidator keyFieldRequiredValidator;
        private readonly IKeyFieldDateValidator keyFieldDateValidator;

        public KeyFieldValidatorRegistry(IKeyFieldDateValidator keyFieldDateValidator, IKeyFieldRequiredValidator keyFieldRequiredValidator)
        {
            this.keyFieldRequiredValidator = keyFieldRequiredValidator;
            this.keyFieldDateValidator = keyFieldDateValidator;
        }

        public IEnumerable<IValidator<KeyField>> GetValidatorsFor(CustomAssetInfoType cait)
        {
            // Date fields skip the required validator, but the date validator rejects an empty
            // value itself, so an empty date is still caught.
            if (cait.DataType == DataType.Date ||
                cait.DataType == DataType.DateOnly)
            {
                return new[] { keyFieldDateValidator };
            }
            return new[] { keyFieldRequiredValidator };
        }
    }
}
