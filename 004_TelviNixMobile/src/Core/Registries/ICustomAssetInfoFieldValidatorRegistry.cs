/*
 * Returns the validators that apply to one custom asset info type.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Validators;

namespace TelviNix.Mobile.Core.Registries;

public interface ICustomAssetInfoFieldValidatorRegistry
{
    IEnumerable<ICustomAssetInfoEntryValidator> GetValidatorsFor(CustomAssetInfoType cait);
}
