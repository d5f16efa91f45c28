/*
 * Contract for getting a working pressure Measurement from an action, an asset entry and an asset
 * family. The nullable return allows for no result.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models.Resolvers;

public interface IWorkingPressureResolver
{
    /// <summary>
    /// All three flags have defaults, so callers pass only the ones they change. validateValue is
    /// on unless set to false.
    /// </summary>
    Measurement? GetWorkingPressure(IAction action, AssetEntry assetEntry, AssetFamily assetFamily, bool ignoreDynamicFormValues = false, bool shouldUseBaseValue = false, bool validateValue = true);
}
