/*
 * Manages the local SQLite databases. It gives one connection per DatabaseType, checks
 * installation and app version, deletes the databases, and runs an async update that reports
 * integer progress through a callback.
 */
using SQLite;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IDatabaseManager
{
    SQLiteConnection ConnectionFor(DatabaseType databaseType);
    bool DatabasesWereInstalledWithDifferentAppVersion();
    void DeleteDatabases();
    bool ShouldUpdate();
    bool DatabasesInstalled { get; }
    Task<DatabaseUpdateResult> UpdateDatabasesAsync(DatabaseSyncOptions options, Action<int> progressCallback);
}
