/*
 * Integer status codes for a product code: active, offline or obsolete, numbered 0 to 2.
 */
namespace TelviNix.Mobile.Models.Constants;

public static class ProductCodeStatus
{
    public const int Active = 0;
    public const int Offline = 1;
    public const int Obsolete = 2;
}
