using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Resolvers;

/// <summary>
/// Job: filling a cylinder to its working pressure, ten percent more for a cylinder with a plus
/// stamp unless its asset type or family is exempt from overfill.
/// </summary>
[Collection(AppHostCollection.Name)]
public class WorkingPressureTests
{
    private readonly AppHost host;

    public WorkingPressureTests(AppHost host)
    {
        this.host = host;
        host.Reset();
    }

    [Theory]
    [InlineData("true", false, false, 220.0)]
    [InlineData("1", true, false, 200.0)]
    [InlineData("1", false, true, 200.0)]
    [InlineData(null, false, false, 200.0)]
    [InlineData("false", false, false, 200.0)]
    public void FillPressureIsTheWorkingPressurePlusOverfill(string plusStamp, bool typeExempt, bool familyExempt, double expected)
    {
        host.Reference(c =>
        {
            c.Insert(new UnitOfMeasureTable { Id = 4, Code = "psi", TypeId = UnitOfMeasureTypeIds.Pressure, IsDefault = true });
            c.Insert(new CustomInfoTable { Id = 1, ItemId = 1, TypeId = CustomInfo.KnownTypes.IgnorePlusForOverfillAssetType, BooleanValue = typeExempt });
            c.Insert(new CustomInfoTable { Id = 2, ItemId = 7, TypeId = CustomInfo.KnownTypes.IgnorePlusForOverfillAssetFamily, BooleanValue = familyExempt });
        });
        host.Live(c =>
        {
            c.Insert(new AssetFamilyTable { Id = 7, Name = "Oxygen" });
            c.Insert(new AssetFamilyClassificationTable { Id = 1, AssetFamilyId = 7, AssetGroupId = 3 });
        });
        var cylinder = new AssetEntry { ProductCode = new ProductCode { Id = 10, AssetTypeId = 1, AssetGroupId = 3, AssetCategoryId = 1 } };
        cylinder.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.WorkingPressure, "200");
        if (plusStamp != null)
        {
            cylinder.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.HasPlusStamp, plusStamp);
        }

        var pressure = IoC.Resolve<IWorkingPressureResolver>().GetWorkingPressure(null, cylinder, null);

        Assert.Equal((decimal)expected, pressure.Value);
        Assert.Equal("psi", pressure.UnitOfMeasure.Code);
    }

    [Theory]
    [InlineData("0")]
    [InlineData("high")]
    public void NoUsableWorkingPressureGivesNone(string recorded)
    {
        var cylinder = new AssetEntry { ProductCode = new ProductCode { Id = 10, AssetTypeId = 1 } };
        cylinder.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.WorkingPressure, recorded);

        Assert.Null(IoC.Resolve<IWorkingPressureResolver>().GetWorkingPressure(null, cylinder, null));
    }
}
