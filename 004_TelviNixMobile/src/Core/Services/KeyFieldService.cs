using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.Mobile.Core.Services;

/// <summary>
/// A simple service that can be used to apply custom field values from key/values pairs based on an
/// action type.
/// </summary>
public abstract class KeyFieldService : BaseService
{
    /// <summary>
    /// Each key becomes the property TId and its value the property Value, in the order the preset
    /// gives them.
    /// </summary>
    protected List<CustomAssetProperty> GetKeyFieldsFor(BaseAction action)
    {
        var list = new List<CustomAssetProperty>();

        // Any action that isn't a KeyFieldAction, or has null key fields, yields an empty list,
        // never null.
        if (action is KeyFieldAction kfAction && kfAction.KeyFields != null)
            list.AddRange(kfAction.KeyFields.Select(kf => new CustomAssetProperty
                { TId = kf.Key, Value = kf.Value }));

        return list;
    }
}
