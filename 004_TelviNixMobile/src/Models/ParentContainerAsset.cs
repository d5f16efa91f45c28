/*
 * Identifies a container asset by Id, tag text and cross reference.
 */
namespace TelviNix.Mobile.Models
{
    public class ParentContainerAsset
    {
        public int AssetId { get; set; }

        public string? Tag { get; set; }

        public string? CrossRef { get; set; }
    }
}
