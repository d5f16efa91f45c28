using TelviNix.Mobile.Models;
using Xunit;

namespace TelviNix.Tests.Models;

/// <summary>
/// How an entered asset is recognised again (a second scan of the same cylinder), counted and named.
/// </summary>
public class AssetEntryTests
{
    private static AssetEntry Entry(int? assetId, string tag, string serial) =>
        new() { AssetId = assetId, Tag = tag == null ? null : new Tag { Value = tag }, SerialNumber = serial };

    [Theory]
    [InlineData(5, "T1", "S1", 5, "T2", "S2", true)]
    [InlineData(5, "T1", "S1", 7, "T1", "S1", false)]
    [InlineData(null, "T1", "S1", 7, "T1", "S2", true)]
    [InlineData(null, "T1", "S1", null, "T2", "S1", false)]
    [InlineData(null, null, "S1", null, "T2", "S1", true)]
    [InlineData(null, null, null, null, null, null, false)]
    public void EntryMatchesByIdThenTagThenSerialNumber(int? id, string tag, string serial, int? otherId, string otherTag, string otherSerial, bool expected)
    {
        Assert.Equal(expected, Entry(id, tag, serial).Matches(otherId, otherTag, otherSerial));
    }

    [Theory]
    [InlineData(5, "T1", "S1", 5, "T2", "S2", true)]
    [InlineData(null, "T1", "S1", null, "T1", "S1", true)]
    [InlineData(null, "T1", "S1", null, "T1", "S2", false)]
    [InlineData(null, "T1", null, null, "T1", "S2", true)]
    [InlineData(null, null, null, null, null, null, false)]
    public void EqualEntriesShareIdsOrEveryIdentifierBothCarry(int? id, string tag, string serial, int? otherId, string otherTag, string otherSerial, bool expected)
    {
        Assert.Equal(expected, Entry(id, tag, serial).Equals(Entry(otherId, otherTag, otherSerial)));
    }

    [Theory]
    [InlineData("6", null, 6)]
    [InlineData("6", "4", 6)]
    [InlineData(null, "4", 4)]
    [InlineData("", "", 1)]
    [InlineData("six", null, 1)]
    public void PackCountsWhatItHoldsBeforeABundle(string packQuantity, string bundleQuantity, int expected)
    {
        var entry = new AssetEntry();
        if (packQuantity != null)
        {
            entry.UpdateOrAddCustomAssetInfoValue(9, packQuantity);
        }

        if (bundleQuantity != null)
        {
            entry.UpdateOrAddCustomAssetInfoValue(322, bundleQuantity);
        }

        Assert.Equal(expected, entry.QuantityIncludingPackedAssets);
    }

    [Theory]
    [InlineData("T1", "S1", false, "T1")]
    [InlineData("T1", "S1", true, "S1")]
    [InlineData("", "S1", false, "S1")]
    public void EntryIsNamedByTagUnlessFoundBySerialNumber(string tag, string serial, bool foundBySerial, string expected)
    {
        var entry = Entry(null, tag, serial);
        entry.FoundBySerialNumber = foundBySerial;

        Assert.Equal(expected, entry.DisplayName);
    }
}
