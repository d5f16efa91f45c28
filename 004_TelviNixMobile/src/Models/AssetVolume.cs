/*
 * Stores a volume with its unit code; Formatted writes the value, then a space, then the unit
 * code.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetVolume
    {
        public decimal Value { get; set; }

        public string UomCode { get; set; } = null!;

        public string Formatted => $"{Value} {UomCode}";
    }
}
