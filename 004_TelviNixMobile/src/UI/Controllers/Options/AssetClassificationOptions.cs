/*
 * Options for an asset classification controller: the previous and current asset and the product
 * code search type.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class AssetClassificationOptions : IControllerOptions
    {
        public AssetEntry LastAsset { get; set; }

        public AssetEntry CurrentAsset { get; set; }

        public ProductSearchTypes ProductCodeSearchType { get; set; }

        /// <summary>
        /// Computed and kept out of JSON; subclasses may override the false default.
        /// </summary>
        [JsonIgnore]
        public virtual bool CollectingDeliveryInfo => false;
    }
}
