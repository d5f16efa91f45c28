/*
 * Request model holding a numeric TId and string MId, with no nested objects.
 */
namespace TelviNix.RestApi.Interface.Models.Request
{
    public class AssetCategory 
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
