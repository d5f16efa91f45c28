/*
 * Exposes the application config and the values derived from it, while subclasses decide how the
 * config is read and supply the three per-platform keys. Config is fetched through
 * appData.GetOrCache under the key "applicationConfig", with ReadAppConfig passed as the factory.
 * Every derived member (Environment, the host lists, DefaultHostname, IsProduction, IsLocal) goes
 * through Config. The nested ApplicationConfig types describe the JSON shape: common settings,
 * OAuth and certificate values per environment, and keys per OS.
 */
using System;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public abstract class BasePropertiesReader : IPropertiesReader
    {
        private readonly AppData appData;
        protected const string AppConfigFileName = "config.json";

        protected BasePropertiesReader(AppData appData)
        {
            this.appData = appData;
        }

        /// <summary>
        /// Every access goes through GetOrCache; ReadAppConfig is handed over as a method group and
        /// is not invoked here.
        /// </summary>
        public ApplicationConfig Config => appData.GetOrCache("applicationConfig", ReadAppConfig);

        public string Environment => Config.Common.Environment;
        /// <summary>
        /// Splits on commas without trimming: "x,y" gives two entries, "x, y" keeps the leading
        /// space on " y", and a null list gives an empty array rather than null.
        /// </summary>
        public string[] Hostnames => Config.Common.HostnameList?.Split(',') ?? Array.Empty<string>();
        public string[] SecretHostnames => Config.Common.SecretHostnameList?.Split(',') ?? Array.Empty<string>();
        public string DefaultHostname => Config.Common.DefaultHostname;

        public abstract string TelviNixApiKey { get; }
        public abstract string SentryDsn { get; }
        public abstract string EvsanixAppKey { get; }

        public bool IsProduction()
        {
            // Lower-cases with the invariant culture, so "Production" and "PRODUCTION" both match.
            return Environment.ToLowerInvariant() == "production";
        }

        public bool IsLocal()
        {
            return Environment.ToLowerInvariant() == "local";
        }

        /// <summary>
        /// Config calls this as the cache factory; implementations return the whole parsed config.
        /// </summary>
        protected abstract ApplicationConfig ReadAppConfig();
    }

    public class ApplicationConfig
    {
        public CommonConfig Common { get; set; }
        public OSConfig Android { get; set; }

        [JsonProperty("iOS")]
        public OSConfig IOS { get; set; }

        public class CommonConfig
        {
            public string Environment { get; set; }
            public string DefaultHostname { get; set; }
            public string HostnameList { get; set; }
            public string SecretHostnameList { get; set; }
            public EnvironmentConfig CertificatePublicKeys { get; set; }
            public OAuthConfigEnvironments OAuthConfig { get; set; }
            public bool LogSqlDatabasesToExternalStorage { get; set; }
        }

        public class OAuthConfigEnvironments
        {
            public OAuthConfig Development { get; set; }
            public OAuthConfig Staging { get; set; }
            public OAuthConfig ClientTest { get; set; }
            public OAuthConfig QA { get; set; }
            public OAuthConfig Production { get; set; }
        }

        public class OAuthConfig
        {
            public string ClientId { get; set; }
            public string Domain { get; set; }
        }

        public class EnvironmentConfig
        {
            public string Production { get; set; }
            public string ClientTest { get; set; }
            public string Staging { get; set; }

            [JsonProperty("qa")]
            public string QA { get; set; }
        }

        public class OSConfig
        {
            public string TelvinixApiKey { get; set; }
            public string SentryDsn { get; set; }
            public string EvsanixAppKey { get; set; }
        }
    }
}
