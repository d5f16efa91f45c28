namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset family that may be filled on a rack.
    /// </summary>
    public class RackAssetFamily
    {
        public int RackId { get; set; }
        public int AssetFamilyId { get; set; }
    }
}
