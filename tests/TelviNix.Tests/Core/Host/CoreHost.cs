using System.Reflection;
using ServiceStack.Text;
using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Api;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using Xunit;

namespace TelviNix.Tests.Core.Host;

/// <summary>
/// Tests that resolve from the app's static IoC container run in this collection, alone (the
/// container is process-wide).
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class CoreHostCollection : ICollectionFixture<CoreHost>
{
    public const string Name = "Core host (IoC)";
}

/// <summary>
/// The container as TelviNixApp fills it, with the app's JSON settings (ApiConfig): the app's own
/// classes for the core's shared dependencies (IoC.RegisterSharedDependencies, DatabaseManager,
/// repositories, AndroidPersistence), and host doubles for what the Android host supplies
/// (preferences store, navigation, event tracker, vibration, network state, file system, log). The
/// reference and live databases are SQLite files in a folder of the test's own, holding every table
/// of the Data.Tables classes, with the rows a test seeds.
/// </summary>
public sealed class CoreHost : IDisposable
{
    public CoreHost()
    {
        DataPath = Directory.CreateTempSubdirectory("tnx-core-").FullName;
        var tables = typeof(DatabaseManager).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true && t.GetCustomAttribute<TableAttribute>() != null)
            .ToList();
        foreach (var database in new[] { DatabaseType.Reference, DatabaseType.Live })
        {
            using var connection = Open(database);
            connection.RunInTransaction(() => tables.ForEach(t => connection.CreateTable(t)));
            connection.Execute("CREATE TABLE IF NOT EXISTS holders (Id INTEGER)");
        }

        ApiConfig.Configure();
        Reset();
    }

    public string DataPath { get; }

    public HostDouble<IPreferencesManager> Preferences { get; private set; }

    public HostDouble<INavigationProvider> Navigation { get; private set; }

    public HostDouble<IEventTracker> Tracker { get; private set; }

    /// <summary>
    /// Registers everything again with fresh host doubles, so each test starts from the app's wiring.
    /// </summary>
    public void Reset(string hostname = "127.0.0.1:9")
    {
        Preferences = HostDouble<IPreferencesManager>.Create()
            .Returns(nameof(IPreferencesManager.ServerConfig), new ServerConfiguration { Hostname = hostname })
            .Returns(nameof(IPreferencesManager.UserAgent), "TAMobile/1.0 (Android/14; :Test)")
            .Returns(nameof(IPreferencesManager.AppVersion), "1.0")
            .Returns(nameof(IPreferencesManager.AuthenticationSession), new AuthenticationSession { Token = "token-1", UserId = 7, DefaultLocationTId = 3 });
        Navigation = HostDouble<INavigationProvider>.Create();
        Tracker = HostDouble<IEventTracker>.Create();
        var fileSystem = HostDouble<IFileSystem>.Create().Returns(nameof(IFileSystem.DataPath), DataPath);

        IoC.Initialize(new IoCImplementation());
        IoC.Register(Preferences.Instance);
        IoC.Register(Navigation.Instance);
        IoC.Register(Tracker.Instance);
        IoC.Register(fileSystem.Instance);
        IoC.Register(HostDouble<IVibrationProvider>.Create().Instance);
        IoC.Register(HostDouble<ILogger>.Create().Instance);
        IoC.Register(HostDouble<INetworkStatusProvider>.Create().Returns(nameof(INetworkStatusProvider.IsOnline), true).Instance);
        IoC.RegisterMultiInstance<IPersistence, AndroidPersistence>();
        IoC.RegisterSingleton<IDatabaseManager, DatabaseManager>();
        IoC.RegisterSingleton<TermLookupRepository>();
        IoC.RegisterMultiInstance<INewAssetValidator, NewAssetValidator>();
        IoC.RegisterMultiInstance<IAssetsSearchService, AssetsSearchService>();
        IoC.RegisterSharedDependencies();
    }

    /// <summary>Writes the device config that the app reads from the reference database.</summary>
    public void Configure(DeviceConfig config)
    {
        Seed(DatabaseType.Reference, new ConfigTable { Key = "deviceConfig", Json = config.ToJson() });
        IoC.RegisterSingleton<IDeviceConfigManager, DeviceConfigManager>();
    }

    /// <summary>Replaces the rows of a table in the given database.</summary>
    public void Seed<T>(DatabaseType database, params T[] rows)
    {
        using var connection = Open(database);
        connection.CreateTable<T>();
        connection.DeleteAll<T>();
        connection.InsertAll(rows);
    }

    public SQLiteConnection Open(DatabaseType database) =>
        new(Path.Combine(DataPath, database == DatabaseType.Live ? "live.sqlite" : "reference.sqlite"));

    /// <summary>
    /// Gives the tests after these ServiceStack's JSON defaults back (ApiConfig set them for the
    /// process).
    /// </summary>
    public void Dispose()
    {
        JsConfig.Reset();
        try
        {
            Directory.Delete(DataPath, recursive: true);
        }
        catch (IOException)
        {
        }
    }
}
