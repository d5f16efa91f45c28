/*
 * A settable ISelectableItem for a value that can be chosen for an analyte.
 */
namespace TelviNix.Mobile.Models
{
    public class AnalyteSelectableValue: ISelectableItem
    {
        public int? ItemId { get; set; }
        public string ItemDisplayName { get ; set ; }
        public string ItemDescription { get ; set ; }
    }
}
