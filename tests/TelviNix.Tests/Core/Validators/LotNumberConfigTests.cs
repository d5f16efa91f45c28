using TelviNix.Mobile.Core;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.Validators;

/// <summary>
/// Whether an action asks for a lot number, from the device config and the product code chosen on
/// the action.
/// </summary>
[Collection(AppHostCollection.Name)]
public class LotNumberConfigTests
{
    private readonly AppHost host;

    public LotNumberConfigTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c => c.Insert(new TelviNix.Mobile.Data.Tables.Reference.LocaleTable { Id = 1, Name = "en-US" }));
        host.Reference(c => c.Insert(new TelviNix.Mobile.Data.Tables.ValidationMessageTable { Id = 1, LocaleId = 1, MessageType = (int)MessageTypes.LotNumberInvalid, Message = "Lot numbers start with L" }));
    }

    [Theory]
    [InlineData(FeatureTristateOptions.Optional, "Liquid Gas", "Industrial", true)]
    [InlineData(FeatureTristateOptions.Optional, "Cylinder", "MEDICAL oxygen", true)]
    [InlineData(FeatureTristateOptions.Optional, "Cylinder", "Industrial", false)]
    [InlineData(FeatureTristateOptions.Required, "Cylinder", "Industrial", true)]
    public void LotNumber_IsRequiredForConfiguredProductTypesAndCategories(FeatureTristateOptions feature, string assetType, string category, bool required)
    {
        host.Configure(new DeviceConfig
        {
            LotNumberFeature = feature,
            FillRequireLotNumberForAssetTypeSubstrings = "gas||dewar",
            FillRequireLotNumberForCategorySubstrings = "medical",
            LotNumberValidationPatterns = @"L\d+",
            DefaultLotFormat_v2 = "L{0}"
        });
        var action = new AssetSearchAction(new MobileAction { TId = 24 }, null, null, null);
        action.SetActionData(ActionDataType.ProductCode, new ProductCode { Id = 8, AssetTypeName = assetType, AssetCategoryName = category });

        var config = LotNumberConfig.CreateFromAction(action);

        Assert.Equal(required, config.IsRequired);
        Assert.Equal((@"L\d+", "L{0}"), (config.LotNumberFormats, config.DefaultLotNumberFormat));
        Assert.Equal("Lot numbers start with L", config.InvalidLotNumberMessage);
    }
}
