using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: price the lines of a delivery from the trip prices sent to the device: the customer's
/// price on that trip and branch, else the default price, then the driver's price overrides.
/// </summary>
[Collection(AppHostCollection.Name)]
public class TripPricingTests
{
    private readonly AppHost host;

    public TripPricingTests(AppHost host)
    {
        this.host = host;
        host.Reset("""{"DaysInPastTripPricingIsEligibleToSendToDevices":30,"DefaultOrderCurrency":"USD"}""");
        host.Live(c =>
        {
            c.Insert(new HolderTable { Id = 5, HolderStr = "ACME", HolderName = "Acme Gas" });
            c.Insert(new TripProductPricesTable { Id = 1, TripNumber = "T1", TripDate = "2030-01-01", HolderId = 5, Currency = "USD", ProductCodeId = 10, Price = 3.5m, TaxRate = 8, BranchLocationId = 2 });
            c.Insert(new TripProductPricesTable { Id = 2, TripNumber = "", TripDate = "2030-01-01", Currency = "USD", ProductCodeId = 10, Price = 4m });
            c.Insert(new TripProductPricesTable { Id = 3, TripNumber = "", TripDate = "2030-01-01", Currency = "USD", HardGoodProductCodeId = 20, Price = 1.25m });
            c.Insert(new TripProductPricesTable { Id = 4, TripNumber = "T1", TripDate = "2030-01-01", HolderId = 5, Currency = "EUR", ProductCodeId = 10, Price = 3m, BranchLocationId = 2 });
        });
    }

    private static Order Order(int id, int? holderId, string holderStr, string tripNumber, int daysAgo = 0) => new()
    {
        Id = id,
        HolderId = holderId,
        HolderStr = holderStr,
        TripNumber = tripNumber,
        DeliverFromLocationId = 2,
        PlannedDeliveryDate = DateTime.UtcNow.Date.AddDays(-daysAgo)
    };

    [Fact]
    public void DeliveryLinesArePricedFromTheTripPricesAndOverrides()
    {
        var lines = new List<OrderLineItem>
        {
            new() { ProductCode = new ProductCode { Id = 10, Name = "OX200" }, LineNumber = 1 },
            new() { HardGoodProductCode = new HardGoodProductCode { Id = 20, Name = "REG" }, LineNumber = 2 },
            new() { ServiceProductCode = new ServiceProductCode { Id = 30, Name = "HYDRO" }, LineNumber = 3 },
            new() { ProductCode = new ProductCode { Id = 10, Name = "OX200" }, LineNumber = 4, UnitPrice = 9m }
        };
        var overrides = new List<LineItemPriceOverride>
        {
            new() { LineItemType = OrderLineItemTypes.HardGood, ProductId = 20, LineNumber = 2, Amount = new MonetaryAmount { Value = 1m } },
            new() { LineItemType = OrderLineItemTypes.Asset, ProductId = 10, LineNumber = 1, Amount = new MonetaryAmount { Value = 0m } }
        };

        IoC.Resolve<OrderLineItemPricingService>().AssignPricesToLineItems(Order(1, 5, "ACME", "T1"), lines, overrides);

        Assert.Equal(new decimal?[] { 3.5m, 1m, null, 9m }, lines.Select(l => l.EffectiveUnitPrice));
        Assert.Equal(8m, lines[0].TaxRate);
        Assert.Equal("USD", lines[0].Currency);
        Assert.Equal(1.25m, lines[1].UnitPrice);
        Assert.True(lines[1].IsUnitPriceOverriden);
    }

    [Theory]
    [InlineData(1, 5, null, "T1", 0, "USD", 3.5)]
    [InlineData(1, 5, null, "T1", 0, "EUR", 3.0)]
    [InlineData(1, 5, null, "T1", 0, null, 3.5)]
    [InlineData(1, null, "acme", "T1", 0, "USD", 3.5)]
    [InlineData(1, 6, null, "T1", 0, "USD", 4.0)]
    [InlineData(1, 5, null, "T9", 0, "USD", 4.0)]
    [InlineData(1, 5, null, "T1", 31, "USD", null)]
    [InlineData(1, null, "NOPE", "T1", 0, "USD", null)]
    [InlineData(0, null, "NOPE", "T1", 0, "USD", 4.0)]
    [InlineData(0, null, null, "T1", 0, "USD", null)]
    public void PriceIsTheCustomersTripPriceElseTheDefault(int orderId, int? holderId, string holderStr, string tripNumber, int daysAgo, string currency, double? expected)
    {
        var price = IoC.Resolve<ITripProductPriceRepository>().GetPrice(currency, Order(orderId, holderId, holderStr, tripNumber, daysAgo), 10, null, null, 30);

        Assert.Equal((decimal?)expected, price?.Price);
    }
}
