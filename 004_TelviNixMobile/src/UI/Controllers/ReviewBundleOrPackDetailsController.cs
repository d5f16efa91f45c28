/*
 * Adds a contained-asset-quantity field to the bundle or pack review screen, on top of the shared
 * asset-details review. The field appears only when the custom asset info type named by the action
 * exists in the repository. Each edit writes back to the action and triggers validation. The extra
 * validation passes only when that quantity has a value.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

public class ReviewBundleOrPackDetailsController : BaseReviewAssetDetailsController<IReviewBundleOrPackDetailsAdapter, BaseMakeBundleOrPackAction, ReviewBundleOrPackDetailsController>
{
    readonly DeviceConfig deviceConfig;
    readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;

    public ReviewBundleOrPackDetailsController(IReviewBundleOrPackDetailsAdapter adapter)
        : base(adapter)
    {
        customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    /// <summary>
    /// True only when both device settings are on.
    /// </summary>
    protected override bool MapToFullProductCode => deviceConfig.GenerateEmptyProductCodeUsingAssetFamily && deviceConfig.UseFullProductCodeDuringMakeBundleAndPack;

    protected override void InitializeAdditionalProperties()
    {
        CreateContainedAssetQuantityField();
    }

    /// <summary>
    /// When the info type id is not found, no field is assigned to the adapter.
    /// </summary>
    void CreateContainedAssetQuantityField()
    {
        var customAssetInfoTypeId = Action.ContainedAssetQuantityCustomAssetInfoTypeId;
        if (customAssetInfoTypeRepository.Exists(customAssetInfoTypeId))
        {
            var piecesInsideInfo = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
            Adapter.ContainedAssetQuantityField = new CustomAssetInfoField
            {
                CustomAssetInfoType = piecesInsideInfo,
                Input = new UI.Adapters.Input<string>(Action.ContainedAssetQuantity, s =>
                {
                    // Written to the action before Validate runs, so validation sees the new
                    // value.
                    Action.ContainedAssetQuantity = s;
                    Validate();
                }, null)
            };
        }
    }

    protected override bool AdditionalPropertiesAreValid()
    {
        return Action.ContainedAssetQuantity.HasValue();
    }
}
