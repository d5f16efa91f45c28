using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: choose the working location, truck or branch from the local reference database, by typing
/// or from the configured list; limited-permission locations only where the screen allows them.
/// </summary>
[Collection(AppHostCollection.Name)]
public class LocationSearchTests
{
    private readonly AppHost host;

    public LocationSearchTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c =>
        {
            c.Insert(new LocationTable { Id = 1, Str = "BR1", Name = "Main Branch", Type = "Branch", SortOrder = 2 });
            c.Insert(new LocationTable { Id = 2, Str = "TRK7", Name = "Truck Seven", Type = "Truck" });
            c.Insert(new LocationTable { Id = 3, Str = "BR2", Name = "Annex", Type = "Branch", SortOrder = 1, PermissionType = (int)LocationPermissionTypes.Limited });
            c.Insert(new LocationTable { Id = 4, Str = "RES1", Name = "Branch Reseller", Type = "Reseller" });
            c.Insert(new LocationTable { Id = 5, Str = "TRK8", Name = "Bravo truck", Type = "Truck" });
        });
    }

    [Theory]
    [InlineData(SearchLocationType.BranchAndTruck, false, "BR1,TRK8")]
    [InlineData(SearchLocationType.BranchAndTruck, true, "BR1,BR2,TRK8")]
    [InlineData(SearchLocationType.All, false, "BR1,RES1,TRK8")]
    [InlineData(SearchLocationType.Truck, false, "TRK8")]
    public void TypedTextFindsTheLocationsOfTheAllowedTypes(SearchLocationType type, bool includeLimited, string expected)
    {
        var source = new LocationSearchDataSource(type, null, includeLimited);

        Assert.Equal(expected, string.Join(",", source.Search("br").Select(l => l.MId)));
    }

    [Fact]
    public void LimitedLocationsAreFoundOnlyWhereAllowed()
    {
        Assert.Null(new LocationSearchDataSource(SearchLocationType.Branch, null, false).GetByMId("br2"));
        Assert.Equal(LocationType.Branch, new LocationSearchDataSource(SearchLocationType.Branch, null, true).GetByMId("br2").Type);
    }

    [Theory]
    [InlineData("2|branch", "TRK7,BR1")]
    [InlineData("1|branch|LIMITED", "BR2,BR1")]
    [InlineData("truck", "TRK8,TRK7")]
    [InlineData("4", "RES1")]
    public void ConfiguredFilterListsIdsOrTypesInSortOrderAndCountsThem(string filter, string expected)
    {
        var source = new LocationSearchDataSource(SearchLocationType.All, filter, false);

        var listed = source.GetDefaultItems().Select(l => l.MId).ToList();

        Assert.Equal(expected, string.Join(",", listed));
        Assert.Equal(listed.Count, source.TotalItemsAvailable());
    }
}
