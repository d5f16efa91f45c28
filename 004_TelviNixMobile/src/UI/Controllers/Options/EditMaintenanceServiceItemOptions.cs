using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// What the service item editor starts with: the service product, its notes, resolution code
    /// and assets, and the order line's comments.
    /// </summary>
    public class EditMaintenanceServiceItemOptions : IControllerOptions
    {
        public ServiceProductCode ServiceProductCode { get; set; }
        public string Notes { get; set; }
        public DeliveryServiceReasonCode ResolutionCode { get; set; }
        public List<AssetEntry> Assets { get; set; }
        public string LineItemComments { get; set; }

        /// <summary>
        /// Starts from the entry already recorded for the line, if any; the assets are copied so
        /// that a cancelled edit leaves the entry unchanged.
        /// </summary>
        public static EditMaintenanceServiceItemOptions For(OrderLineItem lineItem, MaintenanceServiceItemEntry serviceItem)
        {
            return new EditMaintenanceServiceItemOptions
            {
                ServiceProductCode = serviceItem?.ServiceProductCode ?? lineItem?.ServiceProductCode,
                Notes = serviceItem?.Notes,
                ResolutionCode = serviceItem?.ResolutionCode,
                Assets = serviceItem?.Assets?.ToList() ?? new List<AssetEntry>(),
                LineItemComments = lineItem?.Comments
            };
        }
    }
}
