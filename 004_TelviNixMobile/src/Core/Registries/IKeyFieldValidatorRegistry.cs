/*
 * Contract for choosing which key field validators apply to a given custom asset info type.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Registries
{
    public interface IKeyFieldValidatorRegistry
    {
        IEnumerable<IValidator<KeyField>> GetValidatorsFor(CustomAssetInfoType cait);
    }
}
