/*
 * How an action narrows product codes: not at all, or by its asset family, family collection or
 * product code.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum LimitProductCodesStrategy
    {
        Ignore,
        UseAssetFamilyFromAction,
        UseAssetFamilyCollectionFromAction,
        UseProductCodeFromAction
    }
}
