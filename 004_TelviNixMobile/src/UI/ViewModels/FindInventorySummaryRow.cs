using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    /// <summary>
    /// One line of the inventory summary: how many assets of a product code are at a location. The
    /// result itself is kept so that choosing the line can open its details.
    /// </summary>
    public class FindInventorySummaryRow
    {
        public FindInventorySummaryRow(InventorySummaryResult result)
        {
            Result = result;
        }

        public InventorySummaryResult Result { get; }
    }
}
