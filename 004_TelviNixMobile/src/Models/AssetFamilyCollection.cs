/*
 * Holds the Id and name that asset families point to through AssetFamilyCollectionId.
 */
namespace TelviNix.Mobile.Models
{
    public class AssetFamilyCollection
    {
        public int Id { get; set; }

        public string Name { get; set; } = null!;
    }
}
