/*
 * Configures maintenance product selection: the view title, whether to collect an owner flag,
 * search options, and product codes to exclude by id or because they are fully tracked, with an
 * error message for excluded codes.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// Options for <see cref="SelectMaintenanceProductController" />.. controller
    /// </summary>
    public class SelectMaintenanceProductOptions : ISelectProductOptions
    {
        public string ViewTitle { get; set; }

        public bool CollectOrderItemOwnerFlag { get; set; }

        public SearchOptions SearchOptions { get; set; }

        public IEnumerable<int> ExcludedProductCodeIds { get; set; }

        public string ExcludedProductCodeErrorMessage { get; set; }

        public bool ExcludeFullyTrackedProductCodes { get; set; }
    }
}
