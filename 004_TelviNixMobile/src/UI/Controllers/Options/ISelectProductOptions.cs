/*
 * Product selection options: view title, owner flag collection, search settings, and exclusion by
 * product code ids or of fully tracked codes, with a message for excluded codes.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public interface ISelectProductOptions : IControllerOptions
    {
        string ViewTitle { get; set; }
        bool CollectOrderItemOwnerFlag { get; set; }
        SearchOptions SearchOptions { get; set; }
        IEnumerable<int> ExcludedProductCodeIds { get; set; }
        string ExcludedProductCodeErrorMessage { get; set; }
        bool ExcludeFullyTrackedProductCodes { get; set; }
    }
}
