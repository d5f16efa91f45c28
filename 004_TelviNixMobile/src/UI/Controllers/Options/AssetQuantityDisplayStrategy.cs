/*
 * Which assets the shown quantity counts: all, those matching the last product code, or entered
 * only.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum AssetQuantityDisplayStrategy
    {
        AllAssets,
        AllAssetsMatchingLastProductCode,
        EnteredAssetsOnly
    }
}
