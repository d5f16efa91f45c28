using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using Xunit;

namespace TelviNix.Tests.Models.Extensions;

/// <summary>
/// Job: the delivery summary counts what is shipped and returned: scanned cylinders one each,
/// counted (not scanned) cylinders and hard goods by their quantity, pallets with their contents.
/// </summary>
public class DeliveryCountTests
{
    [Fact]
    public void ShippedAndReturnedItemsAreCountedByTheirQuantities()
    {
        var scannedInPallet = new AssetEntry { AssetId = 3, IsShip = true };
        var pallet = new ContainerEntry { AssetId = 9, IsShip = true };
        pallet.AssetsInContainer.Add(scannedInPallet);
        pallet.AssetsInContainer.Add(new AssetEntry { AssetId = 4, IsShip = true });
        var entries = new List<IEnteredItem>
        {
            new AssetEntry { AssetId = 1, IsShip = true },
            new AssetEntry { AssetId = 2, IsShip = false },
            new NotScannedAssetEntry { IsShip = true, Quantity = 3 },
            new NotScannedAssetEntry { IsShip = false, Quantity = 2 },
            new HardGoodEntry { Quantity = 2.5m },
            pallet,
            scannedInPallet
        };

        Assert.Equal(8.5m, entries.ShipCount());
        Assert.Equal(3, entries.OfType<IEnteredAsset>().ReturnCount());
        Assert.Equal(10.5m, entries.ItemCount(includeContainers: false));
        Assert.Equal(9, entries.AssetItemCount(includeContainers: true));
        Assert.Equal(new int?[] { 1, 2, 9, 3, 4 }, entries.AndContainedAssets().Tagged().Select(a => a.AssetId));
    }
}
