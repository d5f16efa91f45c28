/*
 * Refers to an asset by TId, tag and serial number.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class AssetReference
    {
        public int TId { get; set; }

        public string Tag { get; set; }

        public string SerialNumber { get; set; }
    }
}
