/*
 * Options handed to a controller, holding only the asset search parameters.
 */
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class AssetDetailsOptions : IControllerOptions
    {
        public AssetSearchParam AssetSearchParam { get; set; }
    }
}
