/*
 * Picks the OAuth client id and domain for the server the app points at. A static table maps four
 * host names and a development entry to settings read from the app's properties config.
 * GetOAuthConfig looks up the host name saved in preferences and uses the development entry when
 * the name is empty or not in the table.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using static TelviNix.Mobile.Infrastructure.Interfaces.ApplicationConfig;

namespace TelviNix.Mobile.Infrastructure
{
    public class OAuthSettings
    {
        /// <summary>
        /// Filled once when the class is first used, so IPropertiesReader must already be
        /// resolvable then, and later config changes are not seen; a missing environment section
        /// yields null values rather than an error.
        /// </summary>
        private static readonly Dictionary<string, OAuthConfig> OAuthConfigs = new()
        {
            {
                "www.service.example",
                new OAuthConfig
                {
                    ClientId = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Production?.ClientId,
                    Domain = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Production?.Domain
                }
            },
            {
                "test.service.example",
                new OAuthConfig
                {
                    ClientId = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.ClientTest?.ClientId,
                    Domain = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.ClientTest?.Domain
                }
            },
            {
                "staging.service.example",
                new OAuthConfig
                {
                    ClientId = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Staging?.ClientId,
                    Domain = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Staging?.Domain
                }
            },
            {
                "qa.service.example",
                new OAuthConfig
                {
                    ClientId = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.QA?.ClientId,
                    Domain = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.QA?.Domain
                }
            },
            {
                "development",
                new OAuthConfig
                {
                    ClientId = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Development?.ClientId,
                    Domain = IoC.Resolve<IPropertiesReader>().Config.Common.OAuthConfig.Development?.Domain
                }
            }
        };

        public static OAuthConfig GetOAuthConfig()
        {
            var hostname = IoC.Resolve<IPreferencesManager>().Hostname;
            // Lookup uses the dictionary's default comparer and is exact and case-sensitive, so a
            // host name that differs in case or carries a port falls back to development.
            if (hostname.HasValue() && OAuthConfigs.ContainsKey(hostname))
            {
                return OAuthConfigs[hostname];
            }

            return OAuthConfigs["development"];
        }
    }
}
