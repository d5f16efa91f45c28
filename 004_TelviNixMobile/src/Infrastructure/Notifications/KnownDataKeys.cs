/*
 * String keys for notification data: the message type, the order kinds, and a title and body that
 * each come as a localization key plus a fallback text.
 */
namespace TelviNix.Mobile.Infrastructure.Notifications;

public static class KnownDataKeys
{
    public const string MessageType = "MessageType";
    public const string UrgentOrder = "UrgentOrder";
    public const string Order = "Order";
    public const string TitleFallback = "TitleFallback";
    public const string TitleLocalizationKey = "TitleLocalizationKey";
    public const string BodyFallback = "BodyFallback";
    public const string BodyLocalizationKey = "BodyLocalizationKey";
}
