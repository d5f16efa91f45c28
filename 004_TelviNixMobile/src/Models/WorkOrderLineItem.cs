/*
 * A line item for expected assets that may or may not belong to a work order. When none is
 * attached, the quantities taken from the work order fall back to zero and the number falls back
 * to the no-work-order text.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class WorkOrderLineItem : IExpectedAssetsLineItem
    {
        /// <summary>
        /// Work order information for the line item
        /// </summary>
        public WorkOrderInfo WorkOrder { get; set; }
        public ProductCode ProductCode { get; set; }
        public bool IsCompleted { get; set; }

        public int TotalQuantity { get; set; }

        public int CurrentActionQuantity { get; set; }

        [JsonIgnore]
        public int ExpectedQuantity => WorkOrder?.OrderedQuantity ?? 0;
        /// <summary>
        /// With TotalQuantity 3 and an ordered quantity of 10, both numbers are formatted as
        /// culture strings into the X of Y text; without a work order the result is empty.
        /// </summary>
        [JsonIgnore]
        public string TotalQuantitySummary => WorkOrder is not null ? LocalizableStrings.XOfYCompleted.FormatUsing(TotalQuantity.ToCultureString(), WorkOrder.OrderedQuantity.ToCultureString()) : string.Empty;
        [JsonIgnore]
        public int ServerQuantity => WorkOrder?.FilledQuantity ?? 0;
        [JsonIgnore]
        public string WorkOrderNumber => WorkOrder?.WorkOrderNumber ?? LocalizableStrings.NoWorkOrder;
        [JsonIgnore]
        public bool IsNonWorkOrderLineItem => WorkOrder == null;
        [JsonIgnore]
        public bool IsWorkOrderLineItem => WorkOrder != null;
    }
}
