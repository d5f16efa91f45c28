using System.Globalization;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: deliver the orders of a trip: list the trip's open orders (urgent first), read an order's
/// lines, match the delivered and returned assets and hard goods to them and total them.
/// </summary>
[Collection(AppHostCollection.Name)]
public class OrderDeliveryTests
{
    private readonly AppHost host;

    public OrderDeliveryTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c => c.Insert(new OrderItemOwnerFlagTable { Id = 1, AccountingCode = "CO", DisplayCode = "Company" }));
        host.Live(c =>
        {
            c.Insert(new AssetCategoryTable { Id = 1, Name = "Industrial" });
            c.Insert(new AssetGroupTable { Id = 1, Name = "Oxygen", AssetCategoryId = 1 });
            c.Insert(new AssetTypeTable { Id = 1, Name = "Cylinder", AssetGroupId = 1 });
            c.Insert(new ProductCodeTable { Id = 10, Name = "OX200", Description = "Oxygen 200", AssetTypeId = 1 });
            c.Insert(new ProductCodeTable { Id = 14, Name = "NI300", Description = "Nitrogen 300", AssetTypeId = 1 });
            c.Insert(new HardGoodProductCodeTable { Id = 20, Name = "REG-OX", Description = "Oxygen regulator" });
            c.Insert(new OrderTable { Id = 1, OrderNumber = "SO1", TripNumber = "T1", Priority = (int)OrderPriority.High, DeliverySequence = 2, PlannedDeliveryDate = "2030-01-02" });
            c.Insert(new OrderTable { Id = 2, OrderNumber = "SO2", TripNumber = "T1", Priority = (int)OrderPriority.Urgent, DeliverySequence = 5, PlannedDeliveryDate = "2030-01-02" });
            c.Insert(new OrderTable { Id = 3, OrderNumber = "SO3", TripNumber = "T1", Priority = (int)OrderPriority.Urgent, IsOrderDelivered = true, PlannedDeliveryDate = "2030-01-02" });
            c.Insert(new OrderTable { Id = 4, OrderNumber = "SO4", TripNumber = "T1", Priority = (int)OrderPriority.Urgent, Status = (short)OrderStatus.Cancelled, PlannedDeliveryDate = "2030-01-02" });
            c.Insert(new OrderTable { Id = 5, OrderNumber = "SO5", TripNumber = "T2", PlannedDeliveryDate = "2030-01-02" });
            c.Insert(new OrderItemTable { Id = 1, OrderId = 1, ProductCodeId = 10, OrderItemOwnerFlagId = 1, AccountingLineNumber = 1, OrderQuantity = 2, ReturnQuantity = 2, UnitPrice = 2.5m, TaxRate = 10, Currency = "USD" });
            c.Insert(new OrderHardGoodItemTable { Id = 1, OrderId = 1, HardGoodProductCodeId = 20, OrderItemOwnerFlagId = 1, AccountingLineNumber = 2, OrderQuantity = 3 });
            c.Insert(new OrderChargesTable { Id = 1, OrderId = 1, LineNumber = 3, Code = "FUEL", Description = "Fuel surcharge", Amount = 5 });
        });
    }

    [Fact]
    public void TripListsItsOpenOrdersUrgentFirstWithTheirOrderedTotals()
    {
        var orders = IoC.Resolve<OrderRepository>().GetOrdersByTripNumber("T1");

        Assert.Equal(new[] { "SO2", "SO1" }, orders.Select(o => o.OrderNumber));
        Assert.Equal(5, orders[1].ShipQuantity);
        Assert.Equal(2, orders[1].ReturnQuantity);
        Assert.Equal(new DateTime(2030, 1, 2), orders[1].PlannedDeliveryDate);
    }

    [Fact]
    public void DeliveredAssetsAndHardGoodsAreMatchedToTheOrderLinesAndTotalled()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            var lines = IoC.Resolve<OrderRepository>().GetLineItemsFor(1, true, true, false);
            var productCodes = IoC.Resolve<ProductCodeRepository>();
            var oxygen = productCodes.Get(10);
            AssetEntry Entry(int id, bool isShip, ProductCode productCode, decimal lineNumber) =>
                new() { AssetId = id, ProductCode = productCode, OrderItemOwnerFlagId = 1, IsShip = isShip, LineNumber = lineNumber };
            var assets = new List<AssetEntry>
            {
                Entry(100, true, oxygen, 1), Entry(101, true, oxygen, 1), Entry(102, false, oxygen, 1), Entry(103, false, oxygen, 1),
                Entry(104, true, productCodes.Get(14), -1)
            };
            var matching = IoC.Resolve<IDeliveryLineItemMatchingService>();

            matching.RelateAssetsToLineItems(lines, assets, new List<NotScannedAssetEntry>(), false, false);
            matching.RelateHardGoodsToLineItems(lines, new List<HardGoodEntry>
            {
                new() { HardGoodProductCode = new HardGoodProductCode { Id = 20 }, OrderItemOwnerFlagId = 1, LineNumber = 2, Quantity = 2 }
            });

            Assert.Equal(new[] { "1: OX200", "2: REG-OX", "3: FUEL", "NI300" }, lines.Select(l => l.DisplayName));
            var cylinders = lines[0];
            Assert.Equal("CO", cylinders.BillingCode);
            Assert.Equal(4, cylinders.Assets.Count);
            Assert.True(cylinders.Completed);
            Assert.True(cylinders.IsOrderedAndActualMatching(false));
            Assert.Equal(5m, cylinders.LineItemSubTotal);
            Assert.Equal(0.5m, cylinders.TaxTotal);
            Assert.Equal("$5.00", cylinders.LineItemSubTotalDisplay);
            Assert.True(lines[1].InProgress);
            Assert.False(lines[1].Completed);
            Assert.Equal(1, lines[3].ActualAssetShipQuantity);
            Assert.False(lines[3].IsOrderedAndActualMatching(false));
            Assert.True(lines[3].IsOrderedAndActualMatching(true));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Theory]
    [InlineData("R,S,B", true, 1)]
    [InlineData("R,S,B", false, 0)]
    [InlineData("R,B", true, 1)]
    [InlineData("S,B", false, 1)]
    [InlineData("N,B", true, 1)]
    [InlineData("B,N", true, 0)]
    [InlineData("R,R", true, 2)]
    public void ScannedCylinderGoesToTheLineOrderedForItsDirection(string lineKinds, bool isShip, int expectedLine)
    {
        var oxygen = new ProductCode { Id = 10, Name = "OX200" };
        var lines = lineKinds.Split(',').Select(kind => new OrderLineItem
        {
            ProductCode = oxygen,
            OrderItemOwnerFlag = new OrderItemOwnerFlag { Id = 1 },
            LineNumber = 1,
            OrderedAssetShipQuantity = kind is "S" or "B" ? 2 : 0,
            OrderedReturnQuantity = kind is "R" or "B" ? 2 : 0
        }).ToList();
        var cylinder = new AssetEntry { AssetId = 100, ProductCode = oxygen, OrderItemOwnerFlagId = 1, LineNumber = 1, IsShip = isShip };

        IoC.Resolve<IDeliveryLineItemMatchingService>().RelateAssetsToLineItems(lines, new List<AssetEntry> { cylinder }, new List<NotScannedAssetEntry>(), false, false);

        Assert.Equal(expectedLine, lines.FindIndex(l => l.Assets.Contains(cylinder)));
        Assert.Equal(1, lines.Sum(l => isShip ? l.ActualAssetShipQuantity : l.ActualReturnQuantity));
    }

    [Fact]
    public void DeliveredOrCancelledOrdersLeaveTheOpenList()
    {
        var repository = IoC.Resolve<OrderRepository>();

        repository.MarkOrderAsDelivered(1);
        repository.MarkOrderAsCancelled(2);

        Assert.Empty(repository.GetOrdersByTripNumber("T1"));
        Assert.Equal(new[] { "SO4", "SO2" }, repository.GetCancelledOrdersByTripNumber("T1").Select(o => o.OrderNumber));
        Assert.Equal(new[] { "SO3", "SO1" }, repository.GetDeliveredOrdersByTripNumber("T1").Select(o => o.OrderNumber));
        Assert.Equal("T2", Assert.Single(repository.SearchTrips("2")).TripNumber);
    }
}
