/*
 * Who handles an unknown asset: the caller, the action, or the caller discarding it.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum UnknownAssetStrategy
    {
        CallerHandles,
        ActionHandles,
        CallerDiscards
    }
}
