/*
 * Which asset entry input is meant: tag, serial number, or some other field.
 */
namespace TelviNix.Mobile.Enums;

public enum EnterAssetsInputs
{
    Tag,
    SerialNumber,
    Other
}
