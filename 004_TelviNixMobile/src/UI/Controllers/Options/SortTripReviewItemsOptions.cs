/*
 * Passes a trip number, its load line items, and whether to preselect an asset that has a future
 * delivery.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class SortTripReviewItemsOptions : IControllerOptions
    {
        public string TripNumber { get; set; }
        public bool PreselectAssetWithFutureDelivery { get; set; }
        public List<LoadLineItem> LineItems { get; set; }
    }
}
