using System.Reflection;
using SQLite;
using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// The tests that set IoC and the databases up: they run alone, one after the other.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class LocalDatabasesCollection
{
    public const string Name = "Models databases (IoC)";
}

/// <summary>
/// The device's reference and live SQLite files in a temporary folder, holding every table of the
/// Data.Tables classes (as the downloaded files do), with IoC wired as TelviNixApp wires it: the
/// app's DatabaseManager singleton, TermLookupRepository, persistence, network status and the
/// shared dependencies. The host's documents folder and secure preferences are replaced by the
/// temporary folder and <see cref="HostPreferences"/>. Tests using it belong to <see cref="LocalDatabasesCollection"/>.
/// </summary>
public sealed class LocalDatabases : IDisposable
{
    private static readonly Lazy<string> Template = new(CreateTemplate);

    public LocalDatabases(string deviceConfigJson = "{}")
    {
        Folder = Path.Combine(Path.GetTempPath(), "tnx-models-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        File.Copy(Template.Value, Path.Combine(Folder, "reference.sqlite"));
        File.Copy(Template.Value, Path.Combine(Folder, "live.sqlite"));
        Reference(c => c.Insert(new ConfigTable { Key = "deviceConfig", Json = deviceConfigJson }));

        IoC.Initialize(new IoCImplementation());
        IoC.RegisterSingleton<IDatabaseManager, DatabaseManager>();
        IoC.Register<IPreferencesManager>(new HostPreferences());
        IoC.RegisterSingleton<TermLookupRepository>();
        IoC.RegisterSingleton<INetworkStatusMonitor, AndroidNetworkStatusMonitor>();
        IoC.RegisterMultiInstance<INetworkStatusProvider, AndroidNetworkStatusProvider>();
        IoC.RegisterMultiInstance<IPersistence, AndroidPersistence>();
        IoC.Register<IFileSystem>(new TempFileSystem(Folder));
        IoC.RegisterSharedDependencies();
    }

    public string Folder { get; }

    /// <summary>Writes rows into the reference file.</summary>
    public void Reference(Action<SQLiteConnection> seed) => Seed("reference.sqlite", seed);

    /// <summary>Writes rows into the live file (where DatabaseType.All queries find unprefixed tables).</summary>
    public void Live(Action<SQLiteConnection> seed) => Seed("live.sqlite", seed);

    public void Dispose()
    {
        try
        {
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }

    private void Seed(string file, Action<SQLiteConnection> seed)
    {
        using var connection = new SQLiteConnection(Path.Combine(Folder, file));
        seed(connection);
    }

    private static string CreateTemplate()
    {
        var path = Path.Combine(Path.GetTempPath(), "tnx-models-template-" + Guid.NewGuid().ToString("N") + ".sqlite");
        var tables = typeof(DatabaseManager).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true
                        && t.GetCustomAttribute<TableAttribute>() != null)
            .OrderBy(t => t.FullName);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => File.Delete(path);
        using var connection = new SQLiteConnection(path);
        connection.RunInTransaction(() =>
        {
            foreach (var table in tables)
            {
                connection.CreateTable(table);
            }

            // Tables that the repositories' SQL reads and that no table class maps.
            connection.Execute("create table HardGoodProductCodeAlternateTags (HardGoodProductCodeId integer, AlternateTag varchar)");
            connection.Execute("create table ProductCodeDisallowedActions (ProductCodeId integer, ActionId integer)");
        });
        return path;
    }

    private sealed class TempFileSystem(string folder) : IFileSystem
    {
        public string DataPath => folder;

        public string PhotosPath => Path.Combine(folder, "Photos");
    }
}

/// <summary>
/// The host's preferences without a secure store: every key reads its default.
/// </summary>
public sealed class HostPreferences() : BasePreferencesManager(null)
{
    public override string InstallFlag { get; set; }

    public override string UserAgent => "TAMobile/test";

    public override string AppVersion => "1.0";

    protected override T GetDefaultFor<T>(string key) => default;
}
