using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// What the service item editor hands back: the edited values, or that the edit was cancelled
    /// or the service item is to be deleted.
    /// </summary>
    public class EditMaintenanceServiceItemResult
    {
        public ServiceProductCode ServiceProductCode { get; set; }
        public string Notes { get; set; }
        public DeliveryServiceReasonCode ResolutionCode { get; set; }
        public List<AssetEntry> Assets { get; set; }
        public bool WasCanceled { get; set; }
        public bool IsDeletingServiceItem { get; set; }
    }
}
