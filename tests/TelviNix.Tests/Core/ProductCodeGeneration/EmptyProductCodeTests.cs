using TelviNix.Mobile;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.ProductCodeGeneration;

/// <summary>
/// The empty product code of an asset, built from the device's product code template: the asset
/// family, parts of custom asset info values and product code parts mapped from combinations.
/// </summary>
[Collection(AppHostCollection.Name)]
public class EmptyProductCodeTests
{
    private readonly AppHost host;

    public EmptyProductCodeTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c => c.Insert(new CustomAssetInfoTypeProductCodeMapTable { Id = 1, TypeId1 = 8, Value1 = "SS", OwnershipId = 3, ValueToUse = "S" }));
    }

    [Theory]
    [InlineData("{AssetFamilyName}-{CAI:7[-,1]}{Combo:Ownership|CAI:8}", true, "OX-200S")]
    [InlineData("{CAI:7}/{CAI:9}", false, "Custom asset info 9 is required")]
    [InlineData("{Combo:Type|CAI:8}", false, "Custom asset info combo was not found for {Combo:Type|CAI:8}")]
    [InlineData("{CAI:7[-,5]}", false, null)]
    [InlineData("{Size}", false, "Token is not supported: {Size}")]
    public void EmptyCylinder_ProductCodeNameIsBuiltFromTheTemplate(string template, bool built, string expected)
    {
        host.Configure(new DeviceConfig { EmptyCylinderProductCodeTemplate = template });
        var action = new AssetSearchAction(new MobileAction { TId = (int)ActionType.RefillRequired }, null, null, null);
        var asset = new AssetEntry
        {
            Ownership = new Ownership { Id = 3 },
            CustomAssetInfoProperties = { new CustomAssetInfo { TypeId = 7, Value = "X-200-B" }, new CustomAssetInfo { TypeId = 8, Value = "SS" } }
        };

        var (success, name, error) = IoC.Resolve<EmptyProductCodeGenerator>()
            .GenerateEmptyProductCodeName(action, asset, new AssetFamily { Name = "Oxygen", InitializationCode = "OX" }, null);

        Assert.Equal(built, success);
        if (built)
        {
            Assert.Equal(expected, name);
        }
        else
        {
            Assert.Null(name);
            Assert.Contains(expected ?? string.Empty, error);
        }
    }

    [Fact]
    public void EmptyProductCode_NeedsAnAssetFamily()
    {
        host.Configure(new DeviceConfig { EmptyCylinderProductCodeTemplate = "{AssetFamilyName}" });
        var action = new AssetSearchAction(new MobileAction { TId = (int)ActionType.RefillRequired }, null, null, null);

        var (success, _, error) = IoC.Resolve<EmptyProductCodeGenerator>().GenerateEmptyProductCodeName(action, new AssetEntry(), null, null);

        Assert.False(success);
        Assert.StartsWith("Asset Family is required", error);
    }
}
