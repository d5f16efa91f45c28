/*
 * Only NormalWithOnlineLookup requires collecting unknown asset information; every other receive
 * type returns false.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public static class VendorReceiveTypeExtensions
{
    public static bool RequiresUnknownAssetInfo(this VendorReceiveTypes vendorReceiveType) =>
        vendorReceiveType == VendorReceiveTypes.NormalWithOnlineLookup;
}
