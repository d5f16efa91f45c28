using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks for the fill work orders of a location that are not fulfilled yet.
    /// </summary>
    [Route("/locations/{locationtid}/workorders/unfulfilled", "GET")]
    public class UnfulfilledWorkOrdersByLocation : IReturn<QueryResult<WorkOrderReference>>
    {
        public int LocationTId { get; set; }
        public int? AssetFamilyTId { get; set; }
    }

    /// <summary>
    /// A work order to fill a product code, with the quantities ordered and filled.
    /// </summary>
    public class WorkOrderReference
    {
        public int TId { get; set; }
        public string OrderNumber { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public int OrderedQuantity { get; set; }
        public int FilledQuantity { get; set; }
        public int Priority { get; set; }
        public string LotNumber { get; set; }
        public string PlannedFulfillmentDate { get; set; }
    }
}
