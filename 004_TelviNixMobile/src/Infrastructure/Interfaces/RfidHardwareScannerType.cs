/*
 * RFID hardware scanner kinds; None is 0 and the other two keep the explicit values 4 and 5.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum RfidHardwareScannerType
{
    None,
    TrovanLID710 = 4,
    GenericHid = 5
}
