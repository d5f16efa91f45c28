/*
 * Checks whether an action and asset have a product code template, then returns that template
 * using the asset family.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Core.ProductCodeGeneration;

public interface IProductCodeTemplateSelector
{
    bool HasTemplateFor(IAction action, AssetEntry asset);
    string GetTemplateFor(IAction action, AssetEntry asset, AssetFamily assetFamily);
}
