/*
 * Reads app-wide configuration: the parsed config, per-platform keys, environment name, host lists
 * and environment checks.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPropertiesReader
{
    ApplicationConfig Config { get; }
    string TelviNixApiKey { get; }
    string SentryDsn { get; }
    string EvsanixAppKey { get; }
    string Environment { get; }
    string[] Hostnames { get; }
    string[] SecretHostnames { get; }
    string DefaultHostname { get; }

    bool IsProduction();
    bool IsLocal();
}
