/*
 * A unit of measure that doubles as a selectable item: Id, Code and Name become the item id,
 * display name and description, which stay out of JSON.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class UnitOfMeasure : ISelectableItem
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int TypeId { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }

        [JsonIgnore]
        public int? ItemId => Id;

        [JsonIgnore]
        public string ItemDisplayName => Code;

        [JsonIgnore]
        public string ItemDescription => Name;
    }
}
