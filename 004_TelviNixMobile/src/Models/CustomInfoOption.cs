/*
 * One choice in an option-list custom type. Its Id is what a CustomInfo stores as Value for an
 * option list.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class CustomInfoOption : ISelectableItem
    {
        public int Id { get; set; }

        public int CustomAssetInfoTypeId { get; set; }

        public string DisplayName { get; set; }

        public string ValueToStore { get; set; }

        /// <summary>
        /// These adapt the option to ISelectableItem for picker lists. They are computed and not
        /// serialized, and the description is always null.
        /// </summary>
        [JsonIgnore]
        public int? ItemId => Id;

        [JsonIgnore]
        public string ItemDisplayName => DisplayName;

        [JsonIgnore]
        public string ItemDescription => null;
    }
}
