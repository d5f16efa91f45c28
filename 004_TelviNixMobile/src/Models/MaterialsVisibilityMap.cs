/*
 * Flags that choose which material quantities to show: requested, delivered, used, returned,
 * additional and destroyed.
 */
namespace TelviNix.Mobile.Models
{
    public class MaterialsVisibilityMap
    {
        public bool ShowRequestedQuantity { get; set; }
        public bool ShowDeliveredQuantity { get; set; }
        public bool ShowUsedQuantity { get; set; }
        public bool ShowReturnedQuantity { get; set; }
        public bool ShowAdditionalQuantity { get; set; }
        public bool ShowDestroyedQuantity { get; set; }
    }
}
