using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: pick the customer (holder) of a delivery or audit by typing part of its number or name, or
/// a branch when the transfer screens list branches as customers.
/// </summary>
[Collection(AppHostCollection.Name)]
public class CustomerSearchTests
{
    private readonly AppHost host;

    public CustomerSearchTests(AppHost host)
    {
        this.host = host;
        host.Reset();
    }

    private static void SeedHolders(SQLiteConnection c)
    {
        c.Insert(new HolderTable { Id = 1, HolderStr = "ACME1", HolderName = "Acme Gas" });
        c.Insert(new HolderTable { Id = 2, HolderStr = "BEACH", HolderName = "Beach Cafe", IsLeaf = true });
        c.Insert(new HolderTable { Id = 3, HolderStr = "X7", HolderName = "Acme Welding", IsLeaf = true });
        c.Insert(new HolderTable { Id = 4, HolderStr = "ACME", HolderName = "Main Street", IsLeaf = true });
        c.Insert(new HolderTable { Id = 5, HolderStr = "ACME1-D", HolderName = "Acme Gas Dock", ParentId = 1, IsLeaf = true });
        c.Insert(new HolderTable { Id = 6, HolderStr = "Q1", HolderName = "a-c m-e yard", IsLeaf = true });
    }

    [Fact]
    public void TypedTextFindsCustomersRankedByNumberThenName()
    {
        host.Live(SeedHolders);
        host.Reference(c =>
        {
            c.Insert(new CustomInfoTypeTable { Id = 40, CategoryId = 1, Name = "Route" });
            c.Insert(new CustomInfoTypeTable { Id = 41, CategoryId = 3, Name = "Asset type note" });
            c.Insert(new CustomInfoTable { Id = 1, ItemId = 5, TypeId = 40, Value = "North" });
            c.Insert(new CustomInfoTable { Id = 2, ItemId = 5, TypeId = 41, Value = "Other" });
        });
        var source = new HolderSearchDataSource(false);

        var found = source.Search("acme");

        Assert.Equal(new[] { "ACME", "ACME1", "ACME1-D", "X7", "Q1" }, found.Select(h => h.MId));
        var dock = found.Single(h => h.TId == 5);
        Assert.Equal("ACME1", dock.ParentHolder.MId);
        Assert.Equal("North", Assert.Single(dock.CustomInfo).Value);
        Assert.Equal(6, source.TotalItemsAvailable());
        Assert.Equal(1, source.GetByMId("acme1").TId);
        Assert.Equal(new[] { "ACME", "X7" }, new HolderSearchDataSource(new[] { 3, 4 }, false).Search("acme").Select(h => h.MId));
    }

    [Fact]
    public void TransfersListBranchesWithADeliveryIdAsCustomers()
    {
        host.Live(SeedHolders);
        host.Reference(c =>
        {
            c.Insert(new LocationTable { Id = 8, Str = "BR8", Name = "Acme Branch North", Type = "Branch", DeliveryId = "D-8" });
            c.Insert(new LocationTable { Id = 9, Str = "BR9", Name = "Acme Branch South", Type = "Branch" });
        });
        var source = new HolderSearchDataSource(true);

        var found = source.Search("north");

        Assert.Equal("D-8", Assert.Single(found).MId);
        Assert.Equal("Acme Branch North", source.GetByMId("d-8").Name);
        Assert.Null(new HolderSearchDataSource(false).GetByMId("D-8"));
        Assert.Equal(7, source.TotalItemsAvailable());
        Assert.Contains(source.GetDefaultItems(), h => h.MId == "D-8");
    }

    [Fact]
    public void DepartmentsAreListedUnderTheirParent()
    {
        host.Live(SeedHolders);
        var repository = IoC.Resolve<HolderRepository>();

        Assert.True(repository.HasDepartments(1));
        Assert.False(repository.HasDepartments(5));
        Assert.Equal(1, repository.CountDepartmentsOf(1));
        Assert.Equal("ACME1-D", Assert.Single(repository.SearchDepartmentsOf("dock", 1)).MId);
        Assert.Empty(repository.SearchDepartmentsOf("beach", 1));
    }
}
