using System.Reflection;
using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Tests.Support;
using Xunit;
using ProductCodeTable = TelviNix.Mobile.Data.Tables.Live.ProductCodeTable;

namespace TelviNix.Tests.UI.Host;

/// <summary>
/// The UI tests drive the running app (the Android host of <see cref="AndroidApp"/>) and its
/// process-wide IoC container, so they run alone, in a collection of their own.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class UiAppCollection : ICollectionFixture<AndroidApp>
{
    public const string Name = "UI jobs";
}

/// <summary>
/// The started app, wired again for each test exactly as TelviNixApp wires it (its own
/// RegisterIocModules, with IoC.RegisterSharedDependencies), with the parts that the device and its
/// screens supply replaced: the documents folder (a temporary folder holding the downloaded
/// reference and live databases, every table of the Data.Tables classes, and the device config),
/// the connectivity monitor and the navigation between screens. A user is signed in; the server
/// setting points at a closed loopback port unless a test starts a <see cref="LoopbackHttps"/>.
/// </summary>
public sealed class UiApp : IDisposable
{
    private static readonly MethodInfo RegisterIocModules =
        typeof(TelviNixApp).GetMethod("RegisterIocModules", BindingFlags.NonPublic | BindingFlags.Static);

    private static readonly Lazy<Type[]> Tables = new(() => typeof(DatabaseManager).Assembly.GetTypes()
        .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true
                    && t.GetCustomAttribute<TableAttribute>() != null)
        .ToArray());

    /// <param name="android">The started Android host, whose context the app's services use.</param>
    public UiApp(AndroidApp android, DeviceConfig config = null)
    {
        DataPath = Directory.CreateTempSubdirectory("tnx-ui-").FullName;
        foreach (var file in new[] { "reference.sqlite", "live.sqlite" })
        {
            using var connection = new SQLiteConnection(Path.Combine(DataPath, file));
            connection.RunInTransaction(() =>
            {
                foreach (var table in Tables.Value)
                {
                    connection.CreateTable(table);
                }

                // Tables of the downloaded files that the repositories' SQL reads and no class maps.
                connection.Execute("create table if not exists HardGoodProductCodeAlternateTags (HardGoodProductCodeId integer, AlternateTag varchar)");
                connection.Execute("create table if not exists ProductCodeDisallowedActions (ProductCodeId integer, ActionId integer)");
                connection.Execute("create table if not exists PostFillAnalyteTypeRuleAnalyteInstruments (AnalyticInstrumentId integer, PostFillAnalyteTypeRuleAnalyteId integer)");
            });
        }

        Reference(c =>
        {
            c.Insert(new ConfigTable { Key = "deviceConfig", Json = (config ?? new DeviceConfig()).ToJson() });
            c.Insert(new LocationTable { Id = 3, Str = "B3", Name = "Branch 3" });
            c.Insert(new LocaleTable { Id = 1, Name = "en-US", Description = "English" });
        });

        IoC.Initialize(new IoCImplementation());
        RegisterIocModules.Invoke(null, null);
        Dependencies.Init();
        IoC.Register<IFileSystem>(new Folder(DataPath));
        IoC.Register<INetworkStatusMonitor>(Network);
        IoC.Register(Navigation.Instance);

        Preferences.Hostname = "127.0.0.1:9";
        Preferences.PreferredScanMethod = "hardware";
        Preferences.AuthenticationSession = new AuthenticationSession
        {
            UserId = 7, Token = "token", FirstName = "Ann", LastName = "Lee", UserType = UserType.ClientUser,
            DefaultLocationTId = 3, Expiration = DateTime.UtcNow.AddHours(1)
        };
    }

    public string DataPath { get; }

    public HostNetwork Network { get; } = new();

    /// <summary>The app's screens: records where the controllers send the user.</summary>
    public Screen<INavigationProvider> Navigation { get; } = Screen<INavigationProvider>.Create();

    public IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    /// <summary>The completed records waiting on the device to be sent.</summary>
    public List<ActionState> QueuedRecords => IoC.Resolve<ActionCache>().Load().ToList();

    public void Reference(Action<SQLiteConnection> seed) => Seed("reference.sqlite", seed);

    /// <summary>Writes rows into the live file (where the queries over both files find unprefixed tables).</summary>
    public void Live(Action<SQLiteConnection> seed) => Seed("live.sqlite", seed);

    /// <summary>Installs another device config, as a download of the reference data does.</summary>
    public void Configure(DeviceConfig config)
    {
        Reference(c => c.InsertOrReplace(new ConfigTable { Key = "deviceConfig", Json = config.ToJson() }));
        IoC.RegisterSingleton<IDeviceConfigManager, DeviceConfigManager>();
    }

    /// <summary>Adds a product code of the cylinder type to the live file.</summary>
    public void ProductCode(int id, string name) => Live(c =>
    {
        c.InsertOrReplace(new AssetCategoryTable { Id = 1, Name = "Gases" });
        c.InsertOrReplace(new AssetGroupTable { Id = 1, Name = "Cylinders", AssetCategoryId = 1 });
        c.InsertOrReplace(new AssetTypeTable { Id = 1, Name = "Cylinder", AssetGroupId = 1 });
        c.Insert(new ProductCodeTable { Id = id, Name = name, Description = name + " cylinder", AssetTypeId = 1 });
    });

    /// <summary>Adds a known asset to the live file.</summary>
    public void Asset(int id, string tag, int productCodeId, int holderId = 0) =>
        Live(c => c.Insert(new AssetTable { Id = id, TrackNum = tag, CrossRef = "SN" + id, ProductCodeId = productCodeId, HolderId = holderId }));

    /// <summary>
    /// Starts an action of the given type as the home screen does once the workflow names it: the
    /// device's action (from the reference file) built from its workflow entry (the views given), on
    /// its first step, as the current action.
    /// </summary>
    public TAction Start<TAction>(int actionId, ActionSubType subType, params MobileViews[] steps) where TAction : BaseAction
    {
        Reference(c => c.InsertOrReplace(new ActionTable { Id = actionId, Name = typeof(TAction).Name.Replace("Action", string.Empty) }));
        var mobileAction = IoC.Resolve<LookupRepository>().GetMobileActionById(actionId);
        var config = new ActionConfig { ActionId = actionId, ActionType = typeof(TAction).AssemblyQualifiedName, Steps = steps, SubType = subType };
        var action = (TAction)Activator.CreateInstance(typeof(TAction), mobileAction, config, null, null);
        action.CurrentStep = action.WorkflowSteps.First(action.CanNavigateTo);
        action.Started = DateTime.UtcNow;
        AppData.CurrentAction = action;
        return action;
    }

    /// <summary>The stored record read back into its action, as the sync does before sending it.</summary>
    public static TAction Restore<TAction>(ActionState state) where TAction : BaseAction =>
        (TAction)Activator.CreateInstance(typeof(TAction), state.MobileAction, null, state, null);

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

    private void Seed(string file, Action<SQLiteConnection> seed)
    {
        using var connection = new SQLiteConnection(Path.Combine(DataPath, file));
        seed(connection);
    }

    private sealed class Folder(string path) : IFileSystem
    {
        public string DataPath => path;

        public string PhotosPath => Path.Combine(path, "Photos");
    }
}

/// <summary>The device's connectivity, as the test sets it (online by default).</summary>
public sealed class HostNetwork : INetworkStatusMonitor
{
    public bool IsOnline { get; set; } = true;

    public bool IsOffline => !IsOnline;

    public void StartMonitoringNetwork(Action onNetworkStatusChange)
    {
    }

    public void StopMonitoringNetwork()
    {
    }
}
