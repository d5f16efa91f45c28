/*
 * Builds the geolocation service for the app. It hands out a do-nothing service when the device
 * config is missing, the config turns geolocation off, or the feature toggles disable it.
 * Otherwise it returns a real service over the platform's default geolocation source.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Infrastructure
{
    public class GeolocationServiceFactory : IGeolocationServiceFactory
    {
        private IDeviceConfigManager configManager;
        private readonly SettingsRepository settingsRepository;
        private readonly IGeolocationSelector geolocationSelector;

        public GeolocationServiceFactory(IDeviceConfigManager configManager, SettingsRepository settingsRepository, IGeolocationSelector geolocationSelector)
        {
            this.configManager = configManager;
            this.settingsRepository = settingsRepository;
            this.geolocationSelector = geolocationSelector;
        }

        public IGeolocationService Create()
        {
            if (IsGeolocationDisabledByConfig())
            {
                return NoOp();
            }
            return CreateConcreteService();
        }

        /// <summary>
        /// Re-resolves the config manager from IoC; only services created afterwards see the new
        /// config, and services already created keep their type.
        /// </summary>
        public void ReloadConfig()
        {
            configManager = IoC.Resolve<IDeviceConfigManager>();
        }

        /// <summary>
        /// Overridable; the base version wraps the MAUI default geolocation instance.
        /// </summary>
        protected virtual IGeolocationService CreateConcreteService()
        {
            return new GeolocationService(geolocationSelector, Microsoft.Maui.Devices.Sensors.Geolocation.Default);
        }

        private bool IsGeolocationDisabledByConfig()
        {
            // A null manager and a null Current both count as disabled.
            var currentConfig = configManager?.Current;
            if (currentConfig == null || !currentConfig.EnableGeolocationOnMobileActions)
                return true;

            return settingsRepository.GetFeatureToggles().DisableGeolocation;
        }

        private static IGeolocationService NoOp()
        {
            return new NoOpGeolocationService();
        }
    }
}
