/*
 * A settable ISelectableItem for a unit of measure offered for an analyte.
 */
namespace TelviNix.Mobile.Models
{
    public class AnalyteSelectableUom: ISelectableItem
    {
        public int? ItemId { get; set; }
        public string ItemDisplayName { get; set; }
        public string ItemDescription { get; set; }
    }
}
