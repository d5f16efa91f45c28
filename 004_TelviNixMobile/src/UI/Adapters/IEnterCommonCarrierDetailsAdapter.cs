/*
 * A common carrier details modal with a carrier search and tracking number scanning. Carrier id,
 * tracking number, freight charge and invoice number are all readable and writable, and one flag
 * enables the freight charge and invoice number fields together.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterCommonCarrierDetailsAdapter : IModalAdapter
    {
        ISearchableRowComponentAdapter CommonCarrierSearch { get; }

        Input<ScannedItem> TrackingNumberScanned { set; }

        Func<Task> ScanTrackingNumber { set; }

        bool EnableFreightChargeAndInvoiceNumber { set; }

        int CarrierId { get; set; }

        string TrackingNumber { get; set; }

        string FreightCharge { get; set; }

        string CarrierInvoiceNumber { get; set; }
    }
}
