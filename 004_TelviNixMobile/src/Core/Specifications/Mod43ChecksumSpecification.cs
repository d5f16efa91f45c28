/*
 * IsSatisfiedBy is true only for a non-empty pattern ending in "!". The DropChecksumDigit
 * overloads strip the last character from an asset's or scan's tag and leave an empty or missing
 * tag as is. Example: tag ABC123Q becomes ABC123.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

public class Mod43ChecksumSpecification
{
    public bool IsSatisfiedBy(string pattern)
    {
        return pattern.HasValue() && pattern.EndsWith("!");
    }

    public static void DropChecksumDigit(AssetEntry asset)
    {
        if (asset.TagValueOrDefault().DoesNotHaveValue())
            return;
        
        asset.Tag.Value = asset.Tag.Value.Substring(0, asset.Tag.Value.Length - 1);
    }

    public static void DropChecksumDigit(ScannedItem scannedItem)
    {
        if (scannedItem.TagValueOrDefault().DoesNotHaveValue())
            return;
        
        scannedItem.Tag.Value = scannedItem.Tag.Value.Substring(0, scannedItem.Tag.Value.Length - 1);
    }
}
