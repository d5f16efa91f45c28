/*
 * How an asset gets classified, from not required to reclassification.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum AssetClassificationStrategy
    {
        NotRequired,
        CollectPaperlessDeliveryInfo,
        CollectProductCode,
        Reclassify
    }
}
