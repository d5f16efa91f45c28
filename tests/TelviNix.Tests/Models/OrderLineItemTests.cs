using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using Xunit;

namespace TelviNix.Tests.Models;

/// <summary>
/// The rules by which a delivery's order lines count as complete, matching and priced.
/// </summary>
public class OrderLineItemTests
{
    private static OrderLineItem Cylinders(int ordered, int returns, int shipped, int returned, int previouslyShipped = 0, int status = ProductCodeStatus.Active) => new()
    {
        ProductCode = new ProductCode { Id = 1, Name = "OX200", Status = status },
        OrderedAssetShipQuantity = ordered,
        OrderedReturnQuantity = returns,
        ActualAssetShipQuantity = shipped,
        ActualReturnQuantity = returned,
        PreviouslyDeliveredAssetShipQuantity = previouslyShipped
    };

    [Theory]
    [InlineData(2, 2, 2, 2, 0, ProductCodeStatus.Active, true)]
    [InlineData(2, 2, 2, 1, 0, ProductCodeStatus.Active, false)]
    [InlineData(2, 0, 1, 0, 0, ProductCodeStatus.Active, false)]
    [InlineData(2, 0, 1, 0, 1, ProductCodeStatus.Active, true)]
    [InlineData(2, 0, 0, 0, 0, ProductCodeStatus.Obsolete, true)]
    [InlineData(2, 1, 0, 0, 0, ProductCodeStatus.Obsolete, false)]
    public void CylinderLineIsCompleteWhenShipsAndReturnsReachTheOrder(int ordered, int returns, int shipped, int returned, int previouslyShipped, int status, bool expected)
    {
        Assert.Equal(expected, Cylinders(ordered, returns, shipped, returned, previouslyShipped, status).Completed);
    }

    [Theory]
    [InlineData(3, 1, 1, 0, false, true)]
    [InlineData(3, 1, 2, 0, true, false)]
    [InlineData(3, 0, 0, 3, true, false)]
    [InlineData(3, 0, 0, 0, false, false)]
    public void HardGoodLineCountsAdditionalAndEarlierQuantities(int ordered, int shipped, int additional, int previously, bool completed, bool inProgress)
    {
        var line = new OrderLineItem
        {
            HardGoodProductCode = new HardGoodProductCode { Id = 1, Name = "REG" },
            OrderedHardGoodShipQuantity = ordered,
            ActualHardGoodShipQuantity = shipped,
            AdditionalHardGoodShipQuantity = additional,
            PreviouslyDeliveredHardGoodShipQuantity = previously
        };

        Assert.Equal(completed, line.Completed);
        Assert.Equal(inProgress, line.InProgress);
    }

    [Fact]
    public void BulkTankLineIsCompleteByDeliveredVolume()
    {
        var line = new OrderLineItem
        {
            ProductCode = new ProductCode { Id = 1, IsBulkTank = true },
            OrderedAssetShipQuantity = 100,
            TotalVolumeDelivered = 60,
            PreviouslyDeliveredVolume = 30
        };

        Assert.False(line.Completed);
        line.TotalVolumeDelivered = 70;
        Assert.True(line.Completed);
        Assert.True(line.IsOrderedAndActualMatching(false));
    }

    [Theory]
    [InlineData(2, 1, 2, 1, false, true)]
    [InlineData(2, 1, 3, 1, false, false)]
    [InlineData(2, 1, 2, 3, false, true)]
    [InlineData(2, 1, 2, 0, false, false)]
    [InlineData(0, 0, 1, 0, false, false)]
    [InlineData(0, 0, 1, 0, true, true)]
    public void OrderedAndDeliveredMatchOnExactShipsAndEnoughReturns(int ordered, int returns, int shipped, int returned, bool unorderedMatches, bool expected)
    {
        Assert.Equal(expected, Cylinders(ordered, returns, shipped, returned).IsOrderedAndActualMatching(unorderedMatches));
    }

    [Theory]
    [InlineData(null, null, null, null, null)]
    [InlineData(2.5, null, null, null, 7.5)]
    [InlineData(2.5, 2.0, null, null, 6.0)]
    [InlineData(2.5, null, 4, 12.0, 30.0)]
    public void SubTotalPricesShippedQuantityOrDeliveredVolume(double? unitPrice, double? overridePrice, int? unitOfMeasureId, double? volume, double? expected)
    {
        var line = new OrderLineItem
        {
            ProductCode = new ProductCode { Id = 1 },
            ActualAssetShipQuantity = 3,
            UnitPrice = (decimal?)unitPrice,
            UnitPriceOverride = (decimal?)overridePrice,
            UnitOfMeasureId = unitOfMeasureId,
            TotalVolumeDelivered = (decimal)(volume ?? 0)
        };

        Assert.Equal((decimal?)expected, line.LineItemSubTotal);
    }

    [Theory]
    [InlineData(10.0, 0.75)]
    [InlineData(0.0, 0.0)]
    [InlineData(-5.0, 0.0)]
    [InlineData(null, 0.0)]
    public void TaxIsAPercentageOfTheSubTotal(double? taxRate, double expected)
    {
        var line = new OrderLineItem { ProductCode = new ProductCode { Id = 1 }, ActualAssetShipQuantity = 3, UnitPrice = 2.5m, TaxRate = (decimal?)taxRate };

        Assert.Equal((decimal)expected, line.TaxTotal);
    }

    [Fact]
    public void DeliveredQuantityCountsWhatPacksAndBundlesHold()
    {
        var pack = new AssetEntry { IsShip = true };
        pack.UpdateOrAddCustomAssetInfoValue(9, "6");
        var bundle = new AssetEntry { IsShip = true };
        bundle.UpdateOrAddCustomAssetInfoValue(322, "4");
        var line = new OrderLineItem
        {
            ProductCode = new ProductCode { Id = 1 },
            Assets = { pack, bundle, new AssetEntry { IsShip = true }, new AssetEntry { IsShip = false }, new NotScannedAssetEntry { IsShip = true, Quantity = 2 } }
        };

        Assert.Equal(13m, line.DeliveredQuantityIncludingPackedAssets);
        Assert.Equal(1m, line.ReturnedQuantityIncludingPackedAssets);
        Assert.Equal(2, line.DeliveredPackQuantity);
        Assert.Equal(1m, new OrderLineItem { ChargeCode = "FUEL" }.DeliveredQuantityIncludingPackedAssets);
    }

    [Theory]
    [InlineData(3.0, false, "3: OX200")]
    [InlineData(0.0, false, "OX200")]
    [InlineData(2.0, true, "2: BULK N2")]
    public void LineShowsItsNumberAndName(double lineNumber, bool bulk, string expected)
    {
        var line = new OrderLineItem
        {
            ProductCode = new ProductCode { Id = 1, Name = "OX200", IsBulkTank = bulk },
            BulkTankDisplayName = "BULK N2",
            LineNumber = (decimal)lineNumber
        };

        Assert.Equal(expected, line.DisplayName);
    }
}
