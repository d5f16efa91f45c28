using System;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Extensions;

public static class EnumExtensions
{
    public static int ToInt(this Enum value) => Convert.ToInt32(value);

    public static string GetFriendlyName(this BarcodeHardwareScannerType barcodeHardwareScannerType)
    {
        // Unlisted scanner types get an empty string rather than an exception.
        string name = barcodeHardwareScannerType switch
        {
            BarcodeHardwareScannerType.ZebraDataWedge => "Zebra",
            BarcodeHardwareScannerType.GenericIntent => "Data Wedge",
            BarcodeHardwareScannerType.GenericHid => "Barcode HID",
            _ => string.Empty,
        };

        return name;
    }

    /// <summary>
    /// Only None is localized; the product names are fixed text.
    /// </summary>
    public static string GetFriendlyName(this RfidHardwareScannerType rfidScannerType)
    {
        string name = rfidScannerType switch
        {
            RfidHardwareScannerType.None => LocalizableStrings.None,
            RfidHardwareScannerType.TrovanLID710 => "Trovan LID-710",
            RfidHardwareScannerType.GenericHid => "RFID HID",
            _ => string.Empty,
        };

        return name;
    }

    /// <summary>
    /// Clears both advanced-search flags and leaves every other flag set, so an input without them
    /// comes back unchanged.
    /// </summary>
    public static ProductSearchTypes ExcludeNonProductCodes(this ProductSearchTypes searchType)
        => searchType & ~ProductSearchTypes.AssetAdvancedSearch & ~ProductSearchTypes.CompleteAdvancedSearch;

    public static bool TryParseEnum<T>(this object obj, out T value)
        => TryParseEnum(obj, out value, default);

    /// <summary>
    /// Parsing ignores case; on failure value keeps defaultValue and the method returns false.
    /// </summary>
    public static bool TryParseEnum<T>(this object obj, out T value, T defaultValue)
    {
        value = defaultValue;

        try
        {
            // A null obj becomes an empty string, which fails to parse and lands in the catch.
            value = (T)Enum.Parse(typeof(T), obj.GetString(), true);
        }
        catch
        {
            return false;
        }

        return true;
    }

    private static string GetString(this object? obj)
    {
        return obj?.ToString() ?? string.Empty;
    }
}
