// Stand-in of Microsoft.Azure.NotificationHubs (not served here): the members that the core calls.
namespace Microsoft.Azure.NotificationHubs
{
    /// <summary>
    /// The push service that an installation's channel belongs to.
    /// </summary>
    public enum NotificationPlatform
    {
        Apns,
        FcmV1
    }
}
