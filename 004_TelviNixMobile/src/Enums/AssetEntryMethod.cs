/*
 * How an asset was entered: manually, by camera, or by hardware scanner; Manual is zero.
 */
namespace TelviNix.Mobile.Enums;

public enum AssetEntryMethod
{
    Manual,
    Camera,
    HardwareScanner
}
