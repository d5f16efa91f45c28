/*
 * Maps property responses from the REST API models into the app's CustomAssetInfo list, one entry
 * per property, copying type id, name, value, unit-of-measure id and option id field for field.
 */
using ServiceStack;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class CustomAssetPropertyResponseExtensions
{
    public static List<CustomAssetInfo> ToCustomAssetInfoList(this IEnumerable<CustomAssetPropertyResponse> customAssetProperties)
    {
        // A null source gives an empty list instead of null, so callers can enumerate or add to
        // the result without a null check.
        if (customAssetProperties != null)
        {

            return customAssetProperties.Select(property => new CustomAssetInfo
            {
                TypeId = property.PropertyTypeTId,
                TypeName = property.Name,
                Value = property.Value,
                UnitOfMeasureId = property.UnitOfMeasureTId,
                OptionId = property.OptionId
            }).ToList();
        }

        return new List<CustomAssetInfo>();
    }
}
