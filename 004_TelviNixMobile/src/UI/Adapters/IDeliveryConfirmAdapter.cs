/*
 * Extends the base confirm screen with a standard summary sub-component and a purchase-order
 * input.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryConfirmAdapter : IBaseDeliveryConfirmAdapter
    {
        IStandardDeliverySummaryComponentAdapter SummaryComponent { get; }

        Input<String> PurchaseOrderNumber { set; }
    }
}
