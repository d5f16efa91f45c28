using System.Reflection;
using SQLite;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Tests.App;

/// <summary>
/// The reference and live databases as an earlier sync leaves them in the app's documents folder:
/// every table of the Data.Tables classes (empty), the live file's holders, and the device config.
/// </summary>
public static class InstalledDatabases
{
    public static void Install(string folder, DeviceConfig config = null)
    {
        var tables = typeof(DatabaseManager).Assembly.GetTypes()
            .Where(t => t.Namespace?.StartsWith("TelviNix.Mobile.Data.Tables", StringComparison.Ordinal) == true
                        && t.GetCustomAttribute<TableAttribute>() != null)
            .ToList();
        foreach (var file in new[] { "reference.sqlite", "live.sqlite" })
        {
            using var connection = new SQLiteConnection(Path.Combine(folder, file));
            foreach (var table in tables)
            {
                connection.CreateTable(table);
            }

            connection.Execute("create table if not exists holders (Id integer)");
            connection.InsertOrReplace(new ConfigTable { Key = "deviceConfig", Json = (config ?? new DeviceConfig()).ToJson() });
        }
    }
}
