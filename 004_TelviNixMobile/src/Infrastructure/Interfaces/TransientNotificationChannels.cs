/*
 * Transient notification channels with explicit, distinct values. Unknown is 9999, which lies
 * outside both the 100–104 and the 1001–1002 groups.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum TransientNotificationChannels
{
    Announcements = 100,
    UrgentOrders = 101,
    Orders = 102,
    StayOnOwnerPickupRequestSent = 103,
    StayOnRemotePickupRequestSent = 104,
    RecordsPushed = 1001,
    RecordsSentToSupport = 1002,

    Unknown = 9999
}
