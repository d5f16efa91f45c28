/*
 * Registers this device's native push channel as an installation on an Azure Notification Hub and
 * keeps that installation's tags current. Platform subclasses supply the OS name, the push channel
 * and the native register and unregister steps. RegisterDevice runs the native step and then
 * CreateRegistration, which creates and stores an installation id on first use and upserts the
 * installation. RegisterTags and UnregisterTags read the stored installation back and rewrite its
 * tags. Failures go to the event tracker, and registration errors are sampled to one report per
 * six hours, shared across instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Azure.NotificationHubs;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure
{
    public abstract class BasePushNotificationRegistrationService : IPushNotificationRegistrationService
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly ICapabilities capabilities;
        private readonly ILogger logger;
        private readonly IEventTracker eventTracker;
        private readonly INetworkStatusProvider networkStatusProvider;
        /// <summary>
        /// Built on first use by the Client property and then kept for the life of this instance.
        /// </summary>
        private NotificationHubClient client;
        /// <summary>
        /// Static, so the six-hour reporting window is shared by every instance; null until the
        /// first error is reported.
        /// </summary>
        private static DateTime? lastRegistrationError;

        protected abstract string DeviceOsName { get; }

        protected abstract string PushChannel { get; }

        protected BasePushNotificationRegistrationService(IPreferencesManager preferencesManager,
            ICapabilities capabilities,
            ILogger logger,
            IEventTracker eventTracker,
            INetworkStatusProvider networkStatusProvider)
        {
            this.preferencesManager = preferencesManager;
            this.capabilities = capabilities;
            this.logger = logger;
            this.eventTracker = eventTracker;
            this.networkStatusProvider = networkStatusProvider;
        }

        private NotificationHubClient Client {
            get
            {
                // Connection string and hub name are read from preferences only when the client is
                // first created, so later changes to those preferences do not reach an existing
                // client.
                return client ?? (client = new NotificationHubClient(preferencesManager.AzureNotificationHubListenConnectionString,
                    preferencesManager.AzureNotificationHubName));
            }
        }

        public bool IsRegistrationValid
        {
            // Both the subclass push channel and a stored installation id must have values; the
            // tag methods do nothing otherwise.
            get { return PushChannel.HasValue() && preferencesManager.AzureNotificationHubInstallationId.HasValue(); }
        }

        public string InstallationId => preferencesManager.AzureNotificationHubInstallationId;

        private bool DeviceSupportsPushNotifications
        {
            get { return capabilities.SupportsPushNotifications; }
        }

        protected abstract Task RegisterForPushNotifications(Func<Task> onRegisterSuccess);

        protected abstract Task UnregisterForPushNotifications();

        /// <summary>
        /// Returns without error when the device lacks push support or is offline, leaving the
        /// retry to a later call; the same callback is given to the native step and to the hub
        /// registration.
        /// </summary>
        public async Task RegisterDevice(Func<Task> onRegisterSuccess)
        {
            if (!DeviceSupportsPushNotifications)
            {
                logger.Verbose("Push token not available, will attempt to register again later");
                return;
            }
            if (networkStatusProvider.IsOffline)
            {
                logger.Verbose("Network not available, will attempt to register again later");
                return;
            }

            await RegisterForPushNotifications(onRegisterSuccess);
            // Runs after the native step and reads PushChannel itself; if the channel is still
            // empty it returns without contacting the hub.
            await CreateRegistration(onRegisterSuccess);
        }

        /// <summary>
        /// Create a PNS native handle on the notification hub.
        /// </summary>
        protected async Task CreateRegistration(Func<Task> onRegisterSuccess)
        {
            // No channel means nothing to register, and onRegisterSuccess is not invoked.
            if (PushChannel.DoesNotHaveValue())
                return;

            var installationId = preferencesManager.AzureNotificationHubInstallationId;
            // The new id is persisted before the hub call, so a failed upsert is retried later
            // with the same id.
            if (installationId.DoesNotHaveValue())
            {
                installationId = Guid.NewGuid().ToString();
                await preferencesManager.SetAzureNotificationHubInstallationIdAsync(installationId);
            }

            // GetPlatform runs here, outside the try, so an unsupported platform throws to the
            // caller instead of being sampled; each successful upsert moves the 30-day expiry
            // forward.
            var installation = new Installation()
            {
                InstallationId = installationId,
                PushChannel = PushChannel,
                Platform = GetPlatform(),
                ExpirationTime = DateTime.Now.AddDays(30)
            };

            try
            {
                await Client.CreateOrUpdateInstallationAsync(installation);

                logger.Verbose("Native Push Channel: " + PushChannel);
                logger.Verbose("ANH Installation ID: " + installationId);

                // Invoked only after the hub accepted the installation.
                await onRegisterSuccess.SafeInvokeAsync();
            }
            catch (Exception ex)
            {
                // The exception is swallowed after sampling, so callers see normal completion.
                LogWithSampling(ex);
            }
        }

        private void LogWithSampling(Exception ex)
        {
            // The comparison is inclusive. For example, an error reported at 10:00 UTC suppresses
            // later errors through 16:00, and one at 16:01 is reported and restarts the window.
            if (lastRegistrationError.HasValue && DateTime.UtcNow - lastRegistrationError <= TimeSpan.FromHours(6))
            {
                // wait at least 6 hours before reporting again, regardless whether the exception is the same
                return;
            }

            lastRegistrationError = DateTime.UtcNow;
            eventTracker.TrackException(ex);
        }

        private NotificationPlatform GetPlatform()
        {
            switch (capabilities.Platform)
            {
            case MobilePlatform.Android:
                // Android maps to FCM v1 and iOS to APNs; any other platform throws.
                return NotificationPlatform.FcmV1;
            case MobilePlatform.iOS:
                return NotificationPlatform.Apns;
            default:
                throw new ArgumentOutOfRangeException("Platform");
            }
        }

        /// <summary>
        /// Runs only when an id is stored. The native unregister happens first, and if it throws,
        /// the hub deletion is skipped and the exception is tracked with the id. The stored id is
        /// not cleared here.
        /// </summary>
        public async Task DeleteRegistration()
        {
            if (preferencesManager.AzureNotificationHubInstallationId.HasValue())
            {
                var installationId = preferencesManager.AzureNotificationHubInstallationId;
                try
                {
                    await UnregisterForPushNotifications();
                    await Client.DeleteInstallationAsync(installationId);
                }
                catch (Exception ex)
                {
                    eventTracker.TrackException(ex, new Dictionary<string, string>() { { "InstallationId", installationId } });
                }
            }
        }

        public async Task RegisterTags(params string[] tags)
        {
            if (!DeviceSupportsPushNotifications ||
                !IsRegistrationValid)
                return;

            // GetCurrentTags and SetTags report their own failures and rethrow; the exception ends
            // up swallowed here.
            try
            {
                var oldTags = await GetCurrentTags();
                var standardTags = GetStandardTags();
                // Null entries are dropped, which removes the OS tag when BuildTag got an empty OS
                // name.
                var desiredTags =
                    tags.Union(standardTags)
                        .Where(s => s != null)
                        .Distinct()
                        .ToList();

                var removedTags = oldTags.Except(desiredTags).ToArray();

                // avoid calling ANH if there's no change, unless it's only the last updated time changed
                var addedTags = desiredTags.Except(oldTags).ToArray();
                // All() is true on an empty set, so identical tag sets also skip the write. For
                // example, old {OS:iOS, LastUpdated:A} and desired {OS:iOS, LastUpdated:B} skip
                // it, while adding a caller tag X forces a write.
                if (addedTags.All(t => t.StartsWith(KnownTagPrefixes.LastUpdated.ToString())) &&
                    removedTags.All(t => t.StartsWith(KnownTagPrefixes.LastUpdated.ToString())))
                {
                    logger.Verbose("No tags changed");
                    return;
                }

                if (desiredTags.Any())
                {
                    await SetTags(desiredTags);
                    logger.Verbose("Set Push Tags: " + string.Join(", ", desiredTags));
                }
            }
            catch (Exception)
            {
            }
        }

        private async Task<IEnumerable<string>> GetCurrentTags()
        {
            var installationId = preferencesManager.AzureNotificationHubInstallationId;
            try
            {
                var installation = await Client.GetInstallationAsync(installationId);
                // An installation without tags becomes an empty sequence so that Except works on
                // it.
                return installation.Tags ?? Enumerable.Empty<string>();
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex, new Dictionary<string, string> { { "InstallationId", installationId } });
                throw;
            }
        }

        /// <summary>
        /// Reads the whole installation and writes it back, so the channel, platform and expiry are
        /// kept and only the tags change; an empty list is stored as null.
        /// </summary>
        private async Task SetTags(IList<string> tags)
        {
            var installationId = preferencesManager.AzureNotificationHubInstallationId;

            try
            {
                var installation = await Client.GetInstallationAsync(preferencesManager.AzureNotificationHubInstallationId);
                installation.Tags = tags.HasItems() ? tags : null;
                await Client.CreateOrUpdateInstallationAsync(installation);
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex, new Dictionary<string, string>() { { "InstallationId", installationId } });
                throw;
            }
        }

        public async Task UnregisterTags()
        {
            if (!DeviceSupportsPushNotifications ||
                !IsRegistrationValid)
                return;

            try
            {
                // Asks SetTags to store no tags, which clears the installation's tags; any failure
                // is swallowed.
                await SetTags(null);
            }
            catch (Exception)
            {
            }
        }

        private string[] GetStandardTags()
        {
            // The OS tag is null when DeviceOsName is empty. The timestamp uses the sortable "s"
            // pattern (yyyy-MM-ddTHH:mm:ss), whose characters all pass the tag filter unchanged.
            return new[]
                {
                    BuildTag(KnownTagPrefixes.OS, DeviceOsName),
                    BuildTag(KnownTagPrefixes.LastUpdated, DateTime.UtcNow.ToString("s"))
                };
        }

        public static string BuildTag(KnownTagPrefixes prefix, string value)
        {
            // Empty values give null rather than a bare "prefix:" tag.
            if (value.DoesNotHaveValue())
                return null;

            // the regex below matches a char that is not allowed inside tags and replaces it with an underscore
            var cleanedValue = System.Text.RegularExpressions.Regex.Replace(value, "[^a-zA-Z0-9_@\\-.:#]", "_");
            // Example: BuildTag(OS, "Android TV") gives "OS:Android_TV", because the space is
            // replaced.
            return string.Format("{0}:{1}", prefix, cleanedValue);
        }
    }
}
