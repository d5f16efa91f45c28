/*
 * Passes the not-scanned asset entry being classified to its controller, together with a product
 * search type, a returns-only flag, a comments flag, and optional restrictions by product code ids
 * and owner flag id.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class NotScannedAssetClassificationOptions : IControllerOptions
    {
        #region Properties

        public NotScannedAssetEntry CurrentNSAsset { get; set; }

        public ProductSearchTypes ProductCodeSearchType { get; set; }

        public bool ReturnsOnly { get; set; }

        public bool ShowComments { get; set; }

        public List<int> LimitToProductCodeIds { get; set; }

        public int? LimitToOwnerFlagId { get; set; }

        #endregion Properties
    }
}
