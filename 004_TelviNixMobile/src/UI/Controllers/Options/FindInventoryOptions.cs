/*
 * Passes a product code and a location to an inventory search, plus a flag that decides whether a
 * show-all button appears.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class FindInventoryOptions : IControllerOptions
    {
        #region Properties

        public ProductCode ProductCode { get; set; }

        public Location Location { get; set; }

        public bool DisplayShowAllButton { get; set; }

        #endregion Properties
    }
}
