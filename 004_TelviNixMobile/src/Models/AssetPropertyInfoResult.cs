/*
 * Returns an asset's tag and serial number together as one result.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetPropertyInfoResult
    {
        public Tag? Tag { get; set; }

        public string? SerialNumber { get; set; }
    }
}
