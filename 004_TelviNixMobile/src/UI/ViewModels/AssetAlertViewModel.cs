/*
 * Pairs an asset's display name with its alert text.
 */
namespace TelviNix.Mobile.UI.ViewModels
{
    public class AssetAlertViewModel
    {
        public string AssetDisplayName { get; set; }
        public string AlertText { get; set; }
    }
}
