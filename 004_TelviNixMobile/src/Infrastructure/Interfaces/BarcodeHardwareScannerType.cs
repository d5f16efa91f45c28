/*
 * None is 0 and ZebraDataWedge 1, then GenericIntent 3 and GenericHid 4; no member has 2.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum BarcodeHardwareScannerType
{
    None,
    ZebraDataWedge,
    GenericIntent = 3,
    GenericHid = 4
}
