/*
 * Registers the device for push notifications with a success callback, deletes the registration,
 * and sets or clears tags.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPushNotificationRegistrationService
{
    bool IsRegistrationValid { get; }
    string InstallationId { get; }
    Task RegisterDevice(Func<Task> onRegisterSuccess);
    Task DeleteRegistration();
    Task UnregisterTags();
    Task RegisterTags(params string[] tags);
}
