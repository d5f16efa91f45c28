/*
 * Presents each physical inventory audit type as a selectable item with a localized name and
 * description, using the enum value itself as the item id.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public class PhysicalInventoryAuditTypeDisplay : ISelectableItem
    {
        public PhysicalInventoryAuditType AuditType { get; set; }

        /// <summary>
        /// Derived from AuditType on every read and excluded from JSON, so only AuditType carries
        /// the identity when serialized; the property has no setter for a round trip.
        /// </summary>
        [JsonIgnore]
        public int? ItemId => (int)AuditType;

        public string? ItemDisplayName { get; set; }

        public string? ItemDescription { get; set; }

        public static List<ISelectableItem> AllItems()
        {
            // Returns a new list on each call. It lists the complete audit first, then the cycle
            // audit by asset family collection, then the one by asset family.
            return
            [
                new PhysicalInventoryAuditTypeDisplay
                {
                    AuditType = PhysicalInventoryAuditType.Complete,
                    ItemDisplayName = LocalizableStrings.PhysicalInventoryAuditTypeNameComplete,
                    ItemDescription = LocalizableStrings.PhysicalInventoryAuditTypeDescriptionComplete
                },
                new PhysicalInventoryAuditTypeDisplay
                {
                    AuditType = PhysicalInventoryAuditType.CycleByAssetFamilyCollection,
                    ItemDisplayName = LocalizableStrings.PhysicalInventoryAuditTypeNameCycleAssetFamilyCollection,
                    ItemDescription =
                        LocalizableStrings.PhysicalInventoryAuditTypeDescriptionCycleAssetFamilyCollection
                },
                new PhysicalInventoryAuditTypeDisplay
                {
                    AuditType = PhysicalInventoryAuditType.CycleByAssetFamily,
                    ItemDisplayName = LocalizableStrings.PhysicalInventoryAuditTypeNameCycleAssetFamily,
                    ItemDescription = LocalizableStrings.PhysicalInventoryAuditTypeDescriptionCycleAssetFamily
                }
            ];
        }
    }
}
