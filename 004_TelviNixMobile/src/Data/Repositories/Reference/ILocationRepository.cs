/*
 * Looks up locations by a nullable id or by delivery id, and checks whether a delivery id exists.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ILocationRepository
{
    bool LocationExistsWithDeliveryId(string deliveryId);
    Location GetLocation(int? locationId);
    Location GetByDeliveryId(string deliveryId);
}
