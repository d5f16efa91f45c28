/*
 * Whether a delivery lot maps to a regular or hard good product code.
 */
namespace TelviNix.Mobile.Models
{
    public enum DeliveryLotProductCodeMappingType
    {
        ProductCode = 0,
        HardGoodProductCode = 1
    }
}
