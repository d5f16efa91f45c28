/*
 * Supplies the fixed choices for an inventory use state as selectable items, each with a localized
 * name and no description.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public class InventoryUseState : ISelectableItem
    {
        public int? ItemId { get; set; }
        public string? ItemDisplayName { get; set; }
        public string? ItemDescription => null;

        public static List<ISelectableItem> AllItems()
        {
            // Builds a new list on each call. ItemId 1 pairs with the empty label and ItemId 2
            // with the full label.
            return
            [
                new InventoryUseState
                {
                    ItemId = 1,
                    ItemDisplayName = LocalizableStrings.PhysicalInventoryAuditUseStateEmpty
                },
                new InventoryUseState
                {
                    ItemId = 2,
                    ItemDisplayName = LocalizableStrings.PhysicalInventoryAuditUseStateFull
                }
            ];
        }
    }
}
