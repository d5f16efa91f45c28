using System.Reflection;
using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid;
using Xunit;

namespace TelviNix.Tests.Infrastructure.Host;

/// <summary>
/// Tests that resolve from the app's process-wide IoC container run in this collection, alone.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class InfraHostCollection : ICollectionFixture<InfraHost>
{
    public const string Name = "Infrastructure host (IoC)";
}

/// <summary>
/// The container exactly as TelviNixApp.RegisterIocModules fills it (with IoC.RegisterSharedDependencies),
/// then the few host services that need a running Android device replaced: the documents folder (a
/// temporary folder), the preferences store (the app's BasePreferencesManager over an in-memory secure
/// store), the bundled config.json (set in AppData, where the app's properties reader caches it) and
/// the connectivity monitor. The reference and live databases are SQLite files in the folder holding
/// every table of the Data.Tables classes and the device config.
/// </summary>
public sealed class InfraHost : IDisposable
{
    private static readonly MethodInfo RegisterIocModules =
        typeof(TelviNixApp).GetMethod("RegisterIocModules", BindingFlags.NonPublic | BindingFlags.Static);

    public InfraHost()
    {
        DataPath = Directory.CreateTempSubdirectory("tnx-infra-").FullName;
        MemorySecureStorage.Install();
    }

    public string DataPath { get; }

    public HostNetwork Network { get; private set; }

    /// <summary>The device's screens, which a logout on an expired sign-in goes through.</summary>
    public HostRecorder<INavigationProvider> Navigation { get; private set; }

    /// <summary>
    /// Wires the app again on an empty data folder and preferences store, with the given device
    /// config (an empty one by default) installed in the reference database.
    /// </summary>
    public void Reset(DeviceConfig config = null)
    {
        foreach (var entry in Directory.EnumerateFileSystemEntries(DataPath))
        {
            if (Directory.Exists(entry)) Directory.Delete(entry, true);
            else File.Delete(entry);
        }

        MemorySecureStorage.Clear();
        CreateDatabases(config ?? new DeviceConfig());

        IoC.Initialize(new IoCImplementation());
        RegisterIocModules.Invoke(null, null);
        Dependencies.Init();

        Network = new HostNetwork();
        IoC.Register<IFileSystem>(new TempFileSystem(DataPath));
        IoC.Register<INetworkStatusMonitor>(Network);
        Navigation = HostRecorder<INavigationProvider>.Create();
        IoC.Register(Navigation.Instance);
        IoC.RegisterSingleton<IPreferencesManager, HostPreferencesManager>();
        IoC.Resolve<AppData>().Set("applicationConfig", new ApplicationConfig
        {
            Common = new ApplicationConfig.CommonConfig { Environment = "local", DefaultHostname = "127.0.0.1:9" },
            Android = new ApplicationConfig.OSConfig { TelvinixApiKey = "api-key" }
        });
    }

    public IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    /// <summary>Signs a user in, as the login screen stores the session.</summary>
    public AuthenticationSession SignIn(int userId = 7, int? locationId = 3)
    {
        var session = new AuthenticationSession
        {
            UserId = userId, Token = "token", FirstName = "Ann", LastName = "Lee", AccountingUserId = "A-7",
            UserType = UserType.ClientUser, DefaultLocationTId = locationId, Expiration = DateTime.UtcNow.AddHours(1)
        };
        Preferences.AuthenticationSession = session;
        return session;
    }

    /// <summary>Runs an action on the reference (or live) database file.</summary>
    public void Seed(Action<SQLiteConnection> seed, bool live = false)
    {
        using var connection = new SQLiteConnection(Path.Combine(DataPath, live ? "live.sqlite" : "reference.sqlite"));
        seed(connection);
    }

    private void CreateDatabases(DeviceConfig config)
    {
        var tables = typeof(DatabaseManager).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true
                        && t.GetCustomAttribute<TableAttribute>() != null)
            .ToList();
        foreach (var file in new[] { "reference.sqlite", "live.sqlite" })
        {
            using var connection = new SQLiteConnection(Path.Combine(DataPath, file));
            connection.RunInTransaction(() =>
            {
                foreach (var table in tables)
                {
                    connection.CreateTable(table);
                }

                // The tables that the downloaded files hold and that no table class maps.
                connection.Execute("create table if not exists holders (Id integer)");
                connection.Execute("create table if not exists DeliveryReceiptTemplateOverrideAssignedLocations (DeliveryReceiptTemplateOverrideId integer, LocationId integer)");
                connection.Execute("create table if not exists TruckManifestTemplateOverrideAssignedLocations (TruckManifestTemplateOverrideId integer, LocationId integer)");
            });
        }

        Seed(c => c.Insert(new ConfigTable { Key = "deviceConfig", Json = config.ToJson() }));
    }

    public void Dispose()
    {
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }
}
