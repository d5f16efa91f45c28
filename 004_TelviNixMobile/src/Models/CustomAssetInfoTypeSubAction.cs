/*
 * Links a custom asset info type, by Id and name, to a sub-action and action.
 */
namespace TelviNix.Mobile.Models
{
    public class CustomAssetInfoTypeSubAction
    {
        public int Id { get; set; }
        public int CustomAssetInfoTypeId { get; set; }
        public string CustomAssetInfoTypeName { get; set; }
        public int SubActionId { get; set; }
        public int ActionId { get; set; }
    }
}
