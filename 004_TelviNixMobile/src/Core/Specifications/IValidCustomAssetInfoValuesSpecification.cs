/*
 * Validates custom asset info values, given either field objects or id-to-value pairs.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.Core.Specifications;

public interface IValidCustomAssetInfoValuesSpecification
{
    bool IsSatisfiedBy(IEnumerable<CustomAssetInfoField> customAssetInfoFields);
    bool IsSatisfiedBy(IDictionary<int, string> fieldValuePairs);
}
