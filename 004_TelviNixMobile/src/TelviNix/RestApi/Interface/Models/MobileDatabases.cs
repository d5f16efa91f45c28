using System.Collections.Generic;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Downloads the reference database of the device, first saving the location, route and custom
    /// info changes that it carries.
    /// </summary>
    [Route("/mobiledatabases/smartphone/reference", "POST")]
    public class MobileDatabaseSmartphoneReferenceRequest : IReturn<byte[]>
    {
        public int? ServicingLocation { get; set; }
        public bool UpdateWorkingLocation { get; set; }
        public bool UpdateInventoryLocation { get; set; }
        public int? NewInventoryLocationTId { get; set; }
        public bool UpdateDeliveryRoute { get; set; }
        public int? NewDeliveryRouteTId { get; set; }
        public List<CustomInfoUpdate> CustomInfoToUpdate { get; set; }
        public string AppVersion { get; set; }
    }

    /// <summary>
    /// Downloads the live database of the device, releasing the invoice numbers it no longer needs.
    /// </summary>
    [Route("/mobiledatabases/smartphone/live", "POST")]
    public class MobileDatabaseSmartphoneLiveRequest : IReturn<byte[]>
    {
        public int? ServicingLocation { get; set; }
        public bool UpdateWorkingLocation { get; set; }
        public List<string> InvoiceStrsToRelease { get; set; }
        public int? ParentHolderIdForCustomerAudit { get; set; }
    }
}
