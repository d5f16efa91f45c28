using System.Reflection;
using ServiceStack.Text;
using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Api;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid;
using Xunit;
using SecureStorage = Microsoft.Maui.Storage.SecureStorage;

namespace TelviNix.Tests.Support;

/// <summary>
/// Tests that wire the app's process-wide IoC container with <see cref="AppHost"/> run in this
/// collection, alone, one after the other, on the started app (<see cref="AndroidApp"/>: the
/// Android host whose context and bundled assets the app's services read).
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class AppHostCollection : ICollectionFixture<AndroidApp>, ICollectionFixture<AppHost>
{
    public const string Name = "App host (IoC)";
}

/// <summary>
/// The started app wired again for each test exactly as TelviNixApp wires it at its start
/// (RegisterIocModules with IoC.RegisterSharedDependencies, Dependencies.Init, ApiConfig.Configure),
/// with the parts that a device and its screens supply replaced: the documents folder (a temporary
/// folder holding freshly installed reference and live databases, see <see cref="InstalledDatabases"/>),
/// the bundled config.json (set in AppData, where the app's properties reader caches it), the
/// connectivity monitor, the navigation between screens and the event tracker. The preferences are
/// the app's own, over a secure store emptied for each test. The server setting points at a closed
/// loopback port until a test points it at a <see cref="LoopbackHttps"/>.
/// </summary>
public sealed class AppHost : IDisposable
{
    private static readonly MethodInfo RegisterIocModules =
        typeof(TelviNixApp).GetMethod("RegisterIocModules", BindingFlags.NonPublic | BindingFlags.Static);

    public string DataPath { get; } = Directory.CreateTempSubdirectory("tnx-host-").FullName;

    public HostNetwork Network { get; private set; }

    /// <summary>The device's screens: records where the app sends the user.</summary>
    public HostDouble<INavigationProvider> Navigation { get; private set; }

    public HostDouble<IEventTracker> Tracker { get; private set; }

    public IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    /// <summary>
    /// Wires the app again on freshly installed databases, with the given device config (an empty
    /// one by default), and an empty secure store: nobody is signed in.
    /// </summary>
    public void Reset(DeviceConfig config = null) => Reset((config ?? new DeviceConfig()).ToJson());

    /// <param name="deviceConfigJson">The device config as the server writes it in the reference database.</param>
    public void Reset(string deviceConfigJson)
    {
        foreach (var entry in Directory.EnumerateFileSystemEntries(DataPath))
        {
            if (Directory.Exists(entry)) Directory.Delete(entry, true);
            else File.Delete(entry);
        }

        SecureStorage.Default.RemoveAll();
        InstalledDatabases.Install(DataPath, deviceConfigJson);

        RegisterIocModules.Invoke(null, null);
        Dependencies.Init();
        ApiConfig.Configure();

        Network = new HostNetwork();
        Navigation = HostDouble<INavigationProvider>.Create();
        Tracker = HostDouble<IEventTracker>.Create();
        IoC.Register<IFileSystem>(new TempFileSystem(DataPath));
        IoC.Register<INetworkStatusMonitor>(Network);
        IoC.Register(Navigation.Instance);
        IoC.Register(Tracker.Instance);
        IoC.Resolve<AppData>().Set("applicationConfig", new ApplicationConfig
        {
            Common = new ApplicationConfig.CommonConfig { Environment = "local", DefaultHostname = "127.0.0.1:9" },
            Android = new ApplicationConfig.OSConfig { TelvinixApiKey = "api-key" }
        });
    }

    /// <summary>Signs a user in, as the login screen stores the session.</summary>
    public AuthenticationSession SignIn()
    {
        var session = new AuthenticationSession
        {
            UserId = 7, Token = "token-1", FirstName = "Ann", LastName = "Lee", AccountingUserId = "A-7",
            UserType = UserType.ClientUser, DefaultLocationTId = 3, Expiration = DateTime.UtcNow.AddHours(1)
        };
        Preferences.AuthenticationSession = session;
        return session;
    }

    /// <summary>Installs another device config, as a download of the reference data does.</summary>
    public void Configure(DeviceConfig config)
    {
        Reference(c => c.InsertOrReplace(new ConfigTable { Key = "deviceConfig", Json = config.ToJson() }));
        IoC.RegisterSingleton<IDeviceConfigManager, DeviceConfigManager>();
    }

    /// <summary>Writes rows into the reference file.</summary>
    public void Reference(Action<SQLiteConnection> seed) => Seed("reference.sqlite", seed);

    /// <summary>Writes rows into the live file (where the queries over both files find unprefixed tables).</summary>
    public void Live(Action<SQLiteConnection> seed) => Seed("live.sqlite", seed);

    /// <summary>
    /// Gives the tests after these ServiceStack's JSON defaults back (ApiConfig set them for the
    /// process).
    /// </summary>
    public void Dispose()
    {
        JsConfig.Reset();
        try
        {
            Directory.Delete(DataPath, true);
        }
        catch (IOException)
        {
        }
    }

    private void Seed(string file, Action<SQLiteConnection> seed)
    {
        using var connection = new SQLiteConnection(Path.Combine(DataPath, file));
        seed(connection);
    }
}

/// <summary>
/// The reference and live databases as a sync leaves them in the app's documents folder: every
/// table of the Data.Tables classes, and the tables of the downloaded files that the repositories'
/// SQL reads and no class maps.
/// </summary>
public static class InstalledDatabases
{
    private static readonly Lazy<Type[]> Tables = new(() => typeof(DatabaseManager).Assembly.GetTypes()
        .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true
                    && t.GetCustomAttribute<TableAttribute>() != null)
        .ToArray());

    /// <summary>Creates the tables that the files in the folder lack, and writes the device config (an empty one by default).</summary>
    public static void Install(string folder, DeviceConfig config = null) => Install(folder, (config ?? new DeviceConfig()).ToJson());

    /// <param name="deviceConfigJson">The device config as the server writes it in the reference database.</param>
    public static void Install(string folder, string deviceConfigJson)
    {
        foreach (var file in new[] { "reference.sqlite", "live.sqlite" })
        {
            using var connection = new SQLiteConnection(Path.Combine(folder, file));
            connection.RunInTransaction(() =>
            {
                foreach (var table in Tables.Value)
                {
                    connection.CreateTable(table);
                }

                connection.Execute("create table if not exists holders (Id integer)");
                connection.Execute("create table if not exists DeliveryReceiptTemplateOverrideAssignedLocations (DeliveryReceiptTemplateOverrideId integer, LocationId integer)");
                connection.Execute("create table if not exists TruckManifestTemplateOverrideAssignedLocations (TruckManifestTemplateOverrideId integer, LocationId integer)");
                connection.Execute("create table if not exists HardGoodProductCodeAlternateTags (HardGoodProductCodeId integer, AlternateTag varchar)");
                connection.Execute("create table if not exists ProductCodeDisallowedActions (ProductCodeId integer, ActionId integer)");
                connection.Execute("create table if not exists PostFillAnalyteTypeRuleAnalyteInstruments (AnalyticInstrumentId integer, PostFillAnalyteTypeRuleAnalyteId integer)");
            });
        }

        using var reference = new SQLiteConnection(Path.Combine(folder, "reference.sqlite"));
        reference.InsertOrReplace(new ConfigTable { Key = "deviceConfig", Json = deviceConfigJson });
    }
}
