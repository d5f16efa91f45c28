/*
 * Names an asset group and links it to its category, both by AssetCategoryId and through an
 * optional loaded AssetCategory object.
 */
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Models
{
    public class AssetGroup
    {
        public int Id { get; set; }

        public string Name { get; set; } = null!;

        public int AssetCategoryId { get; set; }

        public AssetCategory? AssetCategory { get; set; }
    }
}
