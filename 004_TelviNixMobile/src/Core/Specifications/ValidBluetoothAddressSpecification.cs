using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A Bluetooth device address: twelve hex digits, with or without colons between the pairs.
/// </summary>
public class ValidBluetoothAddressSpecification : BaseValidScanSpecification
{
    private static readonly Regex AddressPattern = new Regex("^([0-9A-Fa-f]{2}:){5}[0-9A-Fa-f]{2}$");

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        return value.HasValue() && AddressPattern.IsMatch(value.ToBluetoothAddressFormat());
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidTagErrorMessage;
    }
}
