namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Secondary workflow step that collects custom asset info values, with a warning line for the
    /// first value that does not validate.
    /// </summary>
    public interface ISecondaryMaintenanceEnterCustomAssetInfoAdapter : ISecondaryEnterCustomAssetInfoAdapter
    {
        string WarningMessage { get; set; }
    }
}
