namespace TelviNix.Mobile.UI.Controllers.Options;

public static class AssetClassificationStrategyExtensions
{
    /// <summary>
    /// Every strategy except NotRequired needs a product code, so a new enum member is treated as
    /// requiring one.
    /// </summary>
    public static bool RequiresProductCode(this AssetClassificationStrategy strategy)
    {
        return strategy != AssetClassificationStrategy.NotRequired;
    }
}
