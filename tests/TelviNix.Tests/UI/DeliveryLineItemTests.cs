using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Tests.Support;
using Xunit;
using ProductCodeTable = TelviNix.Mobile.Data.Tables.Live.ProductCodeTable;

namespace TelviNix.Tests.UI;

/// <summary>
/// How a delivery's entries are counted against the order's lines (DeliveryLineItemMatchingService
/// with the product code resolver), and which owner flag a delivered cylinder is billed under
/// (DeliveryOwnerFlagResolverService), as the app resolves them.
/// </summary>
[Collection(AppHostCollection.Name)]
public class DeliveryLineItemTests
{
    private readonly AppHost app;

    public DeliveryLineItemTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
    }

    private static ProductCode Code(int id) => IoC.Resolve<ProductCodeRepository>().Get(id);

    /// <summary>An order line without an accounting line number, as entries not put on a numbered line.</summary>
    private static OrderLineItem Line(int productCodeId, int ship, int returns) =>
        new() { ProductCode = Code(productCodeId), OrderedAssetShipQuantity = ship, OrderedReturnQuantity = returns, LineNumber = -1 };

    [Theory]
    [InlineData(false, false, "OX20E")]
    [InlineData(false, true, "OX20")]
    [InlineData(true, false, "OX20")]
    public void ShownByDisplayProductAReturnedFullCylinderCountsAsItsEmptyProductUnlessSwitchingIsOff(bool skipSwitching, bool fullReturn, string countedAs)
    {
        app.Configure(new DeviceConfig { SkipAssetEmptyProductCodeSwitching = skipSwitching });
        app.ProductCode(5, "OX20E");
        app.Live(c => c.Insert(new ProductCodeTable { Id = 3, Name = "OX20", AssetTypeId = 1, EmptyProductCodeId = 5 }));
        var lineItems = new List<OrderLineItem> { Line(3, ship: 1, returns: 0), Line(5, ship: 0, returns: 1) };
        var returned = new AssetEntry { ProductCode = Code(3), IsShip = false, IsFullReturn = fullReturn };

        IoC.Resolve<DeliveryLineItemMatchingService>().RelateAssetsToLineItems(lineItems, [returned], [], useDisplayProductCodeForMatching: true, false);

        Assert.Equal(countedAs, Assert.Single(lineItems, l => l.ActualReturnQuantity == 1).ProductCode.Name);
    }

    [Theory]
    [InlineData(7, true, null, 7)]
    [InlineData(null, true, null, 1)]
    [InlineData(null, false, 2, 2)]
    [InlineData(null, false, null, null)]
    public async Task ACylinderIsBilledUnderItsOwnFlagElseTheDefaultElseTheOneTheUserPicks(int? assetFlag, bool hasDefault, int? picked, int? expected)
    {
        app.Reference(c =>
        {
            c.Insert(new OrderItemOwnerFlagTable { Id = 1, AccountingCode = "CO", DisplayCode = "CO", IsDefault = hasDefault });
            c.Insert(new OrderItemOwnerFlagTable { Id = 2, AccountingCode = "RENT", DisplayCode = "RENT" });
        });
        app.Navigation.On(nameof(INavigationProvider.ShowModalAsync), _ => Task.FromResult<ISearchResult>(
            picked == null ? null : new SearchItem { TId = picked.Value, RawObject = new OrderItemOwnerFlag { Id = picked.Value } }));

        var flag = await IoC.Resolve<DeliveryOwnerFlagResolverService>()
            .GetOwnerFlagId(new AssetEntry { OrderItemOwnerFlagId = assetFlag }, HostDouble<IAdapter>.Create().Instance);

        Assert.Equal(expected, flag);
        Assert.Equal(assetFlag == null && !hasDefault, app.Navigation.Called(nameof(INavigationProvider.ShowModalAsync)));
    }
}
