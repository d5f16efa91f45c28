using TelviNix.Mobile.Extensions;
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

        /// <summary>
        /// The barcode, or the serial number for an asset without one.
        /// </summary>
        public string Identifier => Result.Barcode.ValueOr(Result.Serial);

        /// <summary>
        /// The serial number when the barcode is the identifier, so it is not shown twice.
        /// </summary>
        public string SecondaryIdentifier => Result.Barcode.HasValue() ? Result.Serial : null;

        public string UseState => Result.UseState;

        public int DaysAtLocation => Result.DaysAtLocation;
    }
}
