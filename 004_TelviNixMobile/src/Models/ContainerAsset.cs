/*
 * Links one asset to a container, with a removed flag.
 */
namespace TelviNix.Mobile.Models
{
    public class ContainerAsset
    {
        public int Id { get; set; }
        public int ContainerId { get; set; }
        public int AssetId { get; set; }
        public bool IsRemoved { get; set; }
    }
}
