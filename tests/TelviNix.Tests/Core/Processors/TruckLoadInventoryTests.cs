using TelviNix.Mobile.Core.Processors;
using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.Tests.Support;
using Xunit;
using HardGoodItem = TelviNix.Mobile.Models.TruckLoadWithInventory.TruckLoadWithInventoryHardGoodItem;
using ProductItem = TelviNix.Mobile.Models.TruckLoadWithInventory.TruckLoadWithInventoryProductCodeItem;

namespace TelviNix.Tests.Core.Processors;

/// <summary>
/// The truck's inventory: what the day's loads put on the truck, summed per product and lot, and an
/// amendment of a product's count.
/// </summary>
[Collection(AppHostCollection.Name)]
public class TruckLoadInventoryTests
{
    public TruckLoadInventoryTests(AppHost host)
    {
        host.Reset();
    }

    private static ProductItem Cylinders(int productCodeId, string lot, int quantity, string trackNum = null) =>
        new() { ProductCode = new ProductCodeReference { TId = productCodeId, Name = "PC" + productCodeId }, LotNumber = lot, Quantity = quantity, TrackNum = trackNum };

    private static TruckLoadWithInventory Load(DateTime at, params ProductItem[] items) => new()
    {
        EffectiveDate = at,
        TripNumber = "T1",
        ProductCodeLineItems = items.ToList(),
        HardGoodItems = new List<HardGoodItem> { new() { ProductCode = new HardGoodProductCodeReference { TId = 5 }, Quantity = 2.5m } }
    };

    [Fact]
    public void TruckInventory_SumsTheLoadsPerProductAndLotAndCountsATrackedCylinderOnce()
    {
        var processor = new TruckLoadInventoryLineItemProcessor();
        var loads = new List<TruckLoadWithInventory>
        {
            Load(new DateTime(2024, 3, 5, 8, 0, 0), Cylinders(8, "A", 4), Cylinders(8, "A", 0), Cylinders(9, null, 2, trackNum: "X1")),
            Load(new DateTime(2024, 3, 5, 9, 0, 0), Cylinders(8, "A", 3), Cylinders(9, null, 1, trackNum: "X1"), Cylinders(8, "B", 1)),
        };

        var inventory = processor.AggregateLoadLineItems(loads);

        Assert.Equal(new[] { (8, "A", false, 7m), (9, null, false, 2m), (5, null, true, 5m), (8, "B", false, 1m) },
            inventory.Select(i => (i.ProductCodeId, i.LotNumber, i.IsHardGood, i.QuantityOnTruck)));

        processor.InsertAmendItemForActionLineItems(inventory, new TruckLoadAmendLineItem { ProductCodeId = 8, QuantityOnTruck = 10 });

        Assert.Equal((8, 2m, true), (inventory[0].ProductCodeId, inventory[0].QuantityOnTruck, inventory[0].AmendedLineItem));
        Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), inventory[0].LoadedAt);
        Assert.Null(processor.AggregateLoadLineItems(new List<TruckLoadWithInventory>()));
    }

    /// <summary>
    /// A delivery of a hard good already on the truck lowers that line and stamps it with the delivery's time; a line
    /// equal to it but for its time and selection is the same line in a set.
    /// </summary>
    [Fact]
    public void ADeliveryMergedIntoALoadedLineStampsItWithTheDeliveryTime()
    {
        var delivered = new DateTime(2024, 3, 5, 11, 0, 0);
        var line = new TruckLoadInventoryLineItem { IsHardGood = true, ProductCodeId = 5, QuantityOnTruck = 4, LoadedAt = new DateTime(2024, 3, 5, 8, 0, 0) };
        var delivery = new CompletedDelivery
        {
            Effective = delivered,
            HardGoods = [new HardGoodEntry { HardGoodProductCode = new HardGoodProductCode { Id = 5 }, Quantity = 1 }]
        };

        var merged = Assert.Single(new TruckLoadInventoryDeliveredLineItemProcessor().MergeCompletedDeliveryWithLoadItems(delivery, [line]));

        Assert.Equal((3m, delivered), (merged.QuantityOnTruck, merged.LoadedAt));
        var selectedLater = new TruckLoadInventoryLineItem { IsHardGood = true, ProductCodeId = 5, QuantityOnTruck = 3, Selected = true };
        Assert.Contains(selectedLater, new HashSet<TruckLoadInventoryLineItem> { merged });
    }
}
