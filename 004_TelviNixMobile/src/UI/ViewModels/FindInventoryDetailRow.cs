using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    /// <summary>
    /// One asset in the inventory details of a product code at a location. The result is kept so
    /// that choosing the line can open the asset search for it.
    /// </summary>
    public class FindInventoryDetailRow
    {
        public FindInventoryDetailRow(InventoryDetailResult result)
        {
            Result = result;
        }

        public InventoryDetailResult Result { get; }
    }
}
