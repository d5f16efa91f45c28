using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.ViewModels
{
    /// <summary>
    /// One line of the inventory summary: how many assets of a product code are at a location.
    /// With the results grouped by product code the location is the line's title, and the other
    /// way round when they are grouped by location. The result itself is kept so that choosing the
    /// line can open its details.
    /// </summary>
    public class FindInventorySummaryRow
    {
        public FindInventorySummaryRow(InventorySummaryResult result, DisplayType displayType)
        {
            Result = result;
            DisplayType = displayType;
        }

        public InventorySummaryResult Result { get; }

        public DisplayType DisplayType { get; }

        /// <summary>
        /// The location shown as its code and name, e.g. "BR01 - Main branch"; the holder's name
        /// stands in when the location has no name.
        /// </summary>
        public string LocationDisplay
        {
            get
            {
                var name = Result.LocationName.ValueOr(Result.DisplayName);
                if (Result.LocationStr.DoesNotHaveValue())
                    return name;

                return name.HasValue() ? $"{Result.LocationStr} - {name}" : Result.LocationStr;
            }
        }

        public string ProductCodeDisplay => Result.ProductCodeName;

        public string Title => DisplayType == DisplayType.ByProductCode ? LocationDisplay : ProductCodeDisplay;

        public string Subtitle => DisplayType == DisplayType.ByProductCode ? ProductCodeDisplay : LocationDisplay;

        public string QuantityDisplay => Result.Quantity.ToString();

        public int DaysAtLocation => Result.DaysAtLocation;
    }
}
