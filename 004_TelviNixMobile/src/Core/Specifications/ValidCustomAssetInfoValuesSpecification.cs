using TelviNix.Mobile.Core.Registries;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Every value passes the validators that the registry gives for its custom asset info type.
/// </summary>
public class ValidCustomAssetInfoValuesSpecification : IValidCustomAssetInfoValuesSpecification
{
    private readonly ICustomAssetInfoFieldValidatorRegistry validatorRegistry;
    private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository;

    public ValidCustomAssetInfoValuesSpecification(ICustomAssetInfoFieldValidatorRegistry validatorRegistry,
        ICustomAssetInfoTypeRepository customAssetInfoTypeRepository)
    {
        this.validatorRegistry = validatorRegistry;
        this.customAssetInfoTypeRepository = customAssetInfoTypeRepository;
    }

    public bool IsSatisfiedBy(IEnumerable<CustomAssetInfoField> customAssetInfoFields)
    {
        return customAssetInfoFields.All(field => validatorRegistry.GetValidatorsFor(field.CustomAssetInfoType)
            .All(validator => validator.Validate(field).IsValid));
    }

    /// <summary>
    /// Keys are custom asset info type ids; a pair whose type is unknown fails.
    /// </summary>
    public bool IsSatisfiedBy(IDictionary<int, string> fieldValuePairs)
    {
        return fieldValuePairs.All(pair =>
        {
            var type = customAssetInfoTypeRepository.Get(pair.Key);
            return type != null && validatorRegistry.GetValidatorsFor(type).All(validator => validator.Validate(type, pair.Value).IsValid);
        });
    }
}
