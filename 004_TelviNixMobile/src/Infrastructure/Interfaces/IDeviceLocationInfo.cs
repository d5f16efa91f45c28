/*
 * Computes distance and direction from the device's coordinates to an order's coordinates.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IDeviceLocationInfo
{
    DistanceAndDirection CalculateDistanceAndDirection(double deviceLat, double deviceLong, double orderLat, double orderLong);
}
