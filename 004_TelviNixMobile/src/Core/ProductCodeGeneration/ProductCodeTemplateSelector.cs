/*
 * Chooses the product code template for an action by looking up its action id in a table of
 * template functions. Each function picks the device config's bundle, cylinder or container
 * template, and for bundle and cylinder an asset family override also takes part. GetTemplateFor
 * indexes the table directly, so an unmapped action id throws KeyNotFoundException. HasTemplateFor
 * checks both that the key exists and that the template is non-empty.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.ProductCodeGeneration;

public class ProductCodeTemplateSelector : IProductCodeTemplateSelector
{
    private readonly DeviceConfig deviceConfig;

    public ProductCodeTemplateSelector(IDeviceConfigManager deviceConfigManager)
    {
        deviceConfig = deviceConfigManager.Current;
    }

    public bool HasTemplateFor(IAction action, AssetEntry asset)
    {
        // HasTemplateFor reads the family from the action data, while GetTemplateFor takes it as
        // an argument.
        var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);
        return productCodeTemplateMap.ContainsKey(action.ActionId) &&
               !string.IsNullOrEmpty(productCodeTemplateMap[action.ActionId](asset, deviceConfig, assetFamily));
    }

    public string GetTemplateFor(IAction action, AssetEntry asset, AssetFamily assetFamily)
    {
        return productCodeTemplateMap[action.ActionId](asset, deviceConfig, assetFamily);
    }

    /// <summary>
    /// Action types absent from this table have no template. Several share a function; for example,
    /// QualityControl and Recall both choose by asset kind.
    /// </summary>
    private readonly Dictionary<int, Func<AssetEntry, DeviceConfig, AssetFamily, string>>
        productCodeTemplateMap = new()
        {
            { (int)ActionType.Refill, GetTemplateForPackAction },
            { (int)ActionType.PreOrder, GetBundleTemplate },
            { (int)ActionType.SubscriptionFiFo, GetCylinderTemplate },
            { (int)ActionType.RefillRequired, GetCylinderTemplate },
            { (int)ActionType.QualityControl, GetTemplateBasedUponAsset },
            { (int)ActionType.Recall, GetTemplateBasedUponAsset },
            { (int)ActionType.Inspection, GetTemplateBasedUponAsset },
            { (int)ActionType.Containerize, GetContainerTemplate },
            { (int)ActionType.Manufacture, GetTemplateBasedUponAsset },
            { (int)ActionType.RetailPack, GetTemplateBasedUponAsset },
            { (int)ActionType.LocationChange, GetTemplateBasedUponAsset },
            { (int)ActionType.CenterTransfer, GetTemplateBasedUponAsset }
        };

    private static string GetBundleTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily)
    {
        // The null-conditional with ?? falls back to the device default when no asset family is
        // given.
        return assetFamily?.EmptyBundleProductCodeTemplateOverride.ValueOr(dc.EmptyBundleProductCodeTemplate) ??
               dc.EmptyBundleProductCodeTemplate;
    }

    private static string GetCylinderTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily)
    {
        return assetFamily?.EmptyProductCodeTemplateOverride
                   .ValueOr(dc.EmptyCylinderProductCodeTemplate) ??
               dc.EmptyCylinderProductCodeTemplate;
    }

    private static string GetTemplateBasedUponAsset(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily)
    {
        // Plain assets, neither bundle nor pack, get the cylinder template. Bundles and packs get
        // the bundle template.
        if (!asset.IsBundle && !asset.IsPack)
        {
            return GetCylinderTemplate(asset, dc, assetFamily);
        }

        return GetBundleTemplate(asset, dc, assetFamily);
    }

    private static string GetContainerTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily)
    {
        // The asset and family are ignored here; only the device's container template is used.
        return dc.ContainerProductCodeTemplate;
    }

    private static string GetTemplateForPackAction(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily)
    {
        // A null asset gets the bundle template, whereas GetTemplateBasedUponAsset reads the
        // asset's flags directly.
        if (asset == null || asset.IsPack || asset.IsBundle)
        {
            return GetBundleTemplate(asset, dc, assetFamily);
        }

        return GetCylinderTemplate(asset, dc, assetFamily);
    }
}
