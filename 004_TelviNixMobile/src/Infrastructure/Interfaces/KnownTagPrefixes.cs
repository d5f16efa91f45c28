/*
 * Tag prefix names as enum members, from user and client IDs to trip number.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum KnownTagPrefixes
{
    UserId, ClientId, OS, LastUpdated, InventoryLocationId, TripNumber
}
