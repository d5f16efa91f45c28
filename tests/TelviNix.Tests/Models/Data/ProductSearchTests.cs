using TelviNix.Mobile;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: find the product (cylinder product code, hard good or service) to deliver, fill or add by
/// typing part of it, from the local database, within what the screen allows.
/// </summary>
[Collection(AppHostCollection.Name)]
public class ProductSearchTests
{
    private readonly AppHost host;

    public ProductSearchTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Live(c =>
        {
            c.Insert(new AssetCategoryTable { Id = 1, Name = "Industrial" });
            c.Insert(new AssetGroupTable { Id = 1, Name = "Oxygen", AssetCategoryId = 1 });
            c.Insert(new AssetGroupTable { Id = 2, Name = "Nitrogen", AssetCategoryId = 1 });
            c.Insert(new AssetTypeTable { Id = 1, Name = "Cylinder", AssetGroupId = 1 });
            c.Insert(new AssetTypeTable { Id = 2, Name = "Bulk tank", AssetGroupId = 1, IsBulkTank = true });
            c.Insert(new AssetTypeTable { Id = 3, Name = "Cylinder N", AssetGroupId = 2 });
            c.Insert(new ProductCodeTable { Id = 10, Name = "OX200", Description = "Oxygen 200", AssetTypeId = 1, EmptyProductCodeId = 11 });
            c.Insert(new ProductCodeTable { Id = 11, Name = "OX200E", Description = "Empty oxygen 200", AssetTypeId = 1, IsEmpty = true });
            c.Insert(new ProductCodeTable { Id = 12, Name = "BULKOX", Description = "Bulk liquid", AssetTypeId = 2 });
            c.Insert(new ProductCodeTable { Id = 13, Name = "OXOLD", Description = "Retired", AssetTypeId = 1, Status = ProductCodeStatus.Obsolete });
            c.Insert(new ProductCodeTable { Id = 14, Name = "NI300", Description = "Nitrogen 300", AssetTypeId = 3 });
            c.Insert(new ProductCodeForContainerTable { Id = 14 });
            c.Insert(new AssetFamilyTable { Id = 1, Name = "Oxygen family" });
            c.Insert(new AssetFamilyClassificationTable { Id = 1, AssetFamilyId = 1, AssetGroupId = 1 });
            c.Execute("insert into ProductCodeDisallowedActions (ProductCodeId, ActionId) values (12, 5)");
            c.Insert(new HardGoodProductCodeTable { Id = 20, Name = "REG-OX", Description = "Oxygen regulator" });
            c.Insert(new HardGoodProductCodeTable { Id = 21, Name = "HOSE", Description = "Air hose" });
            c.Execute("insert into HardGoodProductCodeAlternateTags (HardGoodProductCodeId, AlternateTag) values (21, 'OXHOSE')");
            c.Insert(new ServiceProductCodeTable { Id = 30, Name = "HYDRO", Description = "Hydrostatic oxygen test" });
            c.Insert(new ServiceProductCodeTable { Id = 31, Name = "PAINT", Description = "Repaint" });
        });
        host.Reference(c => c.Insert(new CustomInfoTable { Id = 1, ItemId = 14, TypeId = 80, BooleanValue = true }));
    }

    [Fact]
    public void TypedTextFindsProductsOfEveryKindPrefixMatchesFirst()
    {
        var source = new ProductSearchDataSource(ProductSearchTypes.AllProductCodes | ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, null, null, null, null, null);

        var found = source.Search("ox");

        Assert.Equal(new[] { "OX200", "OX200E", "OXOLD", "REG-OX", "BULKOX", "HYDRO", "HOSE" }, found.Select(p => p.DisplayName));
        var oxygen = found[0].ProductCode;
        Assert.Equal("Industrial::Oxygen::Cylinder", oxygen.CatGrpTypeName);
        Assert.Equal(11, oxygen.EmptyProductCodeId);
        Assert.Equal(20, found[3].HardGoodProductCode.Id);
        Assert.Equal(30, found[5].ServiceProductCode.Id);
    }

    [Theory]
    [InlineData(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.FullProductCodes, null, null, null, "BULKOX,NI300,OX200")]
    [InlineData(ProductSearchTypes.BulkProductCodes, null, null, null, "BULKOX")]
    [InlineData(ProductSearchTypes.ContainerProductCodes, null, null, null, "NI300")]
    [InlineData(ProductSearchTypes.InitializableProductCodes, null, null, null, "NI300")]
    [InlineData(ProductSearchTypes.AllProductCodes, 11, null, null, "OX200")]
    [InlineData(ProductSearchTypes.AllProductCodes, null, 1, null, "BULKOX,OX200,OX200E,OXOLD")]
    [InlineData(ProductSearchTypes.AllProductCodes, null, null, 5, "NI300,OX200,OX200E,OXOLD")]
    [InlineData(ProductSearchTypes.HardGoods | ProductSearchTypes.ServiceProductCodes, null, null, null, "HOSE,HYDRO,PAINT,REG-OX")]
    public void ListsAndCountsOnlyWhatTheScreenAllows(ProductSearchTypes types, int? emptyProductCodeId, int? assetFamilyId, int? actionId, string expected)
    {
        var source = new ProductSearchDataSource(types, emptyProductCodeId, assetFamilyId, null, null, actionId);

        var listed = source.GetDefaultItems().Select(p => p.DisplayName).ToList();

        Assert.Equal(expected, string.Join(",", listed));
        Assert.Equal(listed.Count, source.TotalItemsAvailable());
    }

    [Fact]
    public void ProductIsFoundByIdOnlyWithinTheSearchTypeAndByNameIgnoringCase()
    {
        var containers = new ProductSearchDataSource(ProductSearchTypes.ContainerProductCodes, null, null, null, null, null);
        var repository = IoC.Resolve<ProductCodeRepository>();

        Assert.Equal("NI300", containers.GetById(14).DisplayName);
        Assert.Null(containers.GetById(10));
        Assert.Null(new ProductSearchDataSource(ProductSearchTypes.AllProductCodes | ProductSearchTypes.HardGoods, null, null, null, null, null).GetById(10));
        Assert.Equal("HOSE", new ProductSearchDataSource(ProductSearchTypes.HardGoods, null, null, null, null, null).GetById(21).DisplayName);
        Assert.Equal(10, repository.GetByName("ox200", ProductSearchTypes.AllProductCodes).Id);
        Assert.Null(repository.GetByName("ox2%", ProductSearchTypes.AllProductCodes));
        Assert.Equal(10, repository.GetFullForEmpty(11).Id);
        Assert.Equal(11, repository.GetByNameUsingRegex("OX", "^OX[0-9]+E$", ProductSearchTypes.AllProductCodes).Id);
    }
}
