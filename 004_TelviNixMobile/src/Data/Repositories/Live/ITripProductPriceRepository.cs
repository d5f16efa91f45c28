/*
 * Finds a trip price for one product in a currency and order, bounded by how many past days of
 * trip pricing are eligible.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface ITripProductPriceRepository
{
    TripProductPrice GetPrice(string currency, Order order, int? productCodeId, int? hardGoodProductCodeId,
        int? serviceProductCodeId, int daysInPastTripPricingIsEligibleToSendToDevices);
}
