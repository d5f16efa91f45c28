/*
 * An order for maintenance service that fills BaseOrder's members with fixed values: never a
 * branch transfer, never delivered, no returns and no distance text.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class MaintenanceOrder : BaseOrder
    {
        public byte? OrderSequence { get; set; }
        public int OrderedServiceQuantity { get; set; }
        public string MaintenanceTimeWindow { get; set; }

        public override bool IsBranchTransfer => false;
        public override bool IsBranchTransferReceive => false;
        public override bool IsOrderDelivered => false;
        /// <summary>
        /// The ship quantity is the ordered service count, and the delivery window is the
        /// maintenance window.
        /// </summary>
        public override decimal ShipQuantity => OrderedServiceQuantity;
        public override int ReturnQuantity => 0;
        public override string DeliveryTimeWindow => MaintenanceTimeWindow;
        public override string DistanceAndDirection => string.Empty;
        
        public bool IsInProgress { get; set; }
        public int? ProductCodeId { get; set; }

        [JsonIgnore]
        public bool IsPlanned => !IsManuallyEntered;
    }
}
