/*
 * Keeps two SQLite files on the device, a reference database and a live database. It decides when
 * each one needs downloading, writes the downloaded bytes to disk, and checks that each file can
 * be queried. UpdateDatabasesAsync fetches the reference database first and the live one second
 * through DatabaseService. It reports one combined progress figure, weighted by the last stored
 * download sizes, and deletes both files if either fails a fresh query check at the end. Query
 * checks are cached in AppData under "CanQuery_<type>" keys, which DeleteDatabases clears.
 * ConnectionFor opens connections with invariant-culture Upper and Lower functions and a REGEXP
 * function, and can attach the reference file as "ref".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using SQLitePCL;
using System.Text.RegularExpressions;
using System.Globalization;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.UI.Controllers.Options;
using System.IO;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class DatabaseManager : IDatabaseManager
    {
        /// <summary>
        /// Static, so the counts are shared by every instance. Each entry is keyed by a
        /// caller-chosen string, and all access goes through CommandLock.
        /// </summary>
        private static readonly Dictionary<string, int> commandCounts = new();
        /// <summary>
        /// Serialises file writes (InstallDatabase) and deletes (DeleteDatabases) across all
        /// instances, so a write and a delete never interleave.
        /// </summary>
        private static readonly object Lock = new();
        private static readonly object CommandLock = new();
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly IPersistence persistence;
        private readonly IPreferencesManager preferencesManager;
        private readonly MobileDatabase referenceDatabase;
        private readonly MobileDatabase liveDatabase;
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Cached fraction of the combined download size. It is reset to null after a new size is
        /// stored, so the next read of ReferenceRatio or LiveRatio recomputes it.
        /// </summary>
        private float? referenceRatio;
        private float? liveRatio;

        private string ReferenceDatabasePath => Path.Combine(fileSystem.DataPath, "reference.sqlite");
        private string LiveDatabasePath => Path.Combine(fileSystem.DataPath, "live.sqlite");

        /// <summary>
        /// Without the Create flag, opening a missing file fails instead of creating an empty
        /// database. CanQuery relies on this to report a missing file as false. NoMutex means a
        /// single connection must not be used from several threads at once.
        /// </summary>
        private SQLiteOpenFlags SqliteFlags => SQLiteOpenFlags.NoMutex | SQLiteOpenFlags.ReadWrite;

        /// <summary>
        /// Each call opens a new connection, which the caller owns and must dispose.
        /// </summary>
        public SQLiteConnection ConnectionFor(DatabaseType databaseType)
        {
            // All opens the live file and then attaches the reference file below, so one
            // connection can query both, with reference tables reached as ref.<table>.
            var dictionary = new Dictionary<DatabaseType, string>
            {
                { DatabaseType.Live, LiveDatabasePath },
                { DatabaseType.Reference, ReferenceDatabasePath },
                { DatabaseType.All, LiveDatabasePath }
            };
            // A DatabaseType value not in the dictionary makes the indexer throw
            // KeyNotFoundException.
            var connection = new SQLiteConnection(dictionary[databaseType], SqliteFlags);

            // The invariant culture keeps case conversion the same whatever the device locale is.
            // The ?. guards against the null string that a NULL argument produces.
            SQLitePCL.raw.sqlite3_create_function(
                connection.Handle,
                "Upper",
                1,  // nArgs. The number of arguments, or -1
                null, // pApp. User data.
                ((ctx, user_data, args) =>
                {
                    var v0 = raw.sqlite3_value_text(args[0]);
                    var s = v0.utf8_to_string();
                    raw.sqlite3_result_text(ctx, s?.ToUpper(CultureInfo.InvariantCulture));
                }) // Implementation of the function.
            );

            SQLitePCL.raw.sqlite3_create_function(
                connection.Handle,
                "Lower",
                1,  // nArgs. The number of arguments, or -1
                null, // pApp. User data.
                ((ctx, user_data, args) =>
                {
                    var v0 = raw.sqlite3_value_text(args[0]);
                    var s = v0.utf8_to_string();
                    raw.sqlite3_result_text(ctx, s?.ToLower(CultureInfo.InvariantCulture));
                }) // Implementation of the function.
            );

            // Provides the REGEXP function as called by ProductCodeRepository, "REGEXP(value,
            // pattern)", so args[0] holds the value and args[1] the pattern. Matching ignores case.
            SQLitePCL.raw.sqlite3_create_function(
                connection.Handle,
                "REGEXP",
                2,
                null,
                ((ctx, user_data, args) =>
                {
                    var input = raw.sqlite3_value_text(args[0]).utf8_to_string();
                    var pattern = raw.sqlite3_value_text(args[1]).utf8_to_string();
                    // Both operands must be non-null, otherwise the result is 0. Because of
                    // IgnoreCase, REGEXP('ab12', '^AB\d+$') returns 1.
                    var isMatch = input != null && pattern != null && Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase);

                    // Returns an integer 1 or 0 so that SQL can use the result directly as a WHERE
                    // condition.
                    raw.sqlite3_result_int(ctx, isMatch ? 1 : 0);
                })
            );

            if (databaseType == DatabaseType.All)
            {
                // The path is bound as a parameter, so characters in it need no escaping inside
                // the SQL text.
                var refDbAttachCmd = new SQLiteCommand(connection) { CommandText = "attach database ? as ref;" };
                refDbAttachCmd.Bind(ReferenceDatabasePath);
                refDbAttachCmd.ExecuteNonQuery();
            }

            return connection;
        }

        /// <summary>
        /// The installed-with app versions are read from preferences only here.
        /// UpdateDatabasesAsync then keeps the in-memory copies in step with what it saves.
        /// </summary>
        public DatabaseManager(INetworkStatusProvider networkStatusProvider, IPersistence persistence, IPreferencesManager preferencesManager, IFileSystem fileSystem)
        {
            this.networkStatusProvider = networkStatusProvider;
            this.persistence = persistence;
            this.preferencesManager = preferencesManager;
            this.fileSystem = fileSystem;

            // The reference data is treated as expired 18 hours after its last sync. The file
            // counts as usable only if its config table can be selected from.
            referenceDatabase = new MobileDatabase
                                    {
                                        Path = ReferenceDatabasePath,
                                        RefreshInterval = TimeSpan.FromHours(18),
                                        DatabaseType = DatabaseType.Reference,
                                        InstalledWithAppVersion = preferencesManager.AppVersionForLastReferenceDatabaseSync,
                                        ValidityTable = "config"
                                    };

            // The live data expires after 3 hours, and its usability check is a select from the
            // holders table.
            liveDatabase = new MobileDatabase
                               {
                                   Path = LiveDatabasePath,
                                   RefreshInterval = TimeSpan.FromHours(3),
                                   DatabaseType = DatabaseType.Live,
                                   InstalledWithAppVersion = preferencesManager.AppVersionForLastLiveDatabaseSync,
                                   ValidityTable = "holders"
                               };
        }

        /// <summary>
        /// Returns false when the databases are not installed, so a missing install is not reported
        /// as a version mismatch. Otherwise it returns true if either database differs from the
        /// current AppVersion.
        /// </summary>
        public bool DatabasesWereInstalledWithDifferentAppVersion()
        {
            if (!DatabasesInstalled)
                return false;

            return !MatchesCurrentAppVersion(referenceDatabase.InstalledWithAppVersion) ||
                   !MatchesCurrentAppVersion(liveDatabase.InstalledWithAppVersion);
        }

        public void DeleteDatabases()
        {
            lock (Lock)
            {
                if (persistence.FileExists(referenceDatabase.Path))
                {
                    persistence.DeleteFile(referenceDatabase.Path);
                }

                if (persistence.FileExists(liveDatabase.Path))
                {
                    persistence.DeleteFile(liveDatabase.Path);
                }

                // Removing the cached flags forces the next DatabaseValid call to query the file
                // again instead of returning a stale cached true.
                var appData = IoC.Resolve<AppData>();
                appData.Remove($"CanQuery_{referenceDatabase.DatabaseType}");
                appData.Remove($"CanQuery_{liveDatabase.DatabaseType}");
            }
        }

        /// <summary>
        /// Both files must exist and be queryable. A cached true result skips opening the file.
        /// </summary>
        public bool DatabasesInstalled => DatabaseValid(referenceDatabase) && DatabaseValid(liveDatabase);

        /// <summary>
        /// The checks short-circuit in order, so a connection is opened only when the file exists.
        /// </summary>
        private bool DatabaseValid(MobileDatabase database) => database != null &&
                                                               Installed(database.Path) &&
                                                               CanQuery(database, useCachedValue: true);

        private bool DatabaseInvalid(MobileDatabase database) => !DatabaseValid(database);

        public async Task<DatabaseUpdateResult> UpdateDatabasesAsync(DatabaseSyncOptions options, Action<int> progressCallback)
        {
            // A database is fetched if forced, invalid or expired. This uses the private check,
            // which does not look at network status.
            var shouldUpdateReference = options.ForceReferenceUpdate || ShouldUpdate(referenceDatabase);
            var shouldUpdateLive = options.ForceLiveUpdate || ShouldUpdate(liveDatabase);
            var databaseService = IoC.Resolve<DatabaseService>();
            var successResult = new DatabaseUpdateResult { Success = true };
            ApiResponse<byte[]> response = null;

            // Get the reference data first, if necessary
            if (shouldUpdateReference)
            {
                var referenceTotalSize = 0;

                response = await databaseService.Get(referenceDatabase.DatabaseType, options, null, (done, total) =>
                {
                    // Example: stored sizes of 30 MB reference and 70 MB live give a
                    // ReferenceRatio of 30. Halfway through the reference download this reports
                    // 15. When only the reference is being updated, the scale is 0 to 100 instead.
                    var progress = (double)done / (double)total * (shouldUpdateLive ? ReferenceRatio : 100);
                    referenceTotalSize = (int)total;
                    progressCallback?.Invoke((int)progress);
                });

                // Both failure returns happen before InstallDatabase, so the existing file is left
                // as it was.
                if (response == null)
                {
                    return new DatabaseUpdateResult() { Success = false, Error = new ResponseErrorMessage(StatusCode.OtherError).Message };
                }
                if (response.IsInvalid)
                {
                    return UpdateFailedResult(response);
                }

                // The version is recorded only after the bytes are written. It is saved both
                // persistently and in memory, so DatabasesWereInstalledWithDifferentAppVersion
                // sees it without a restart.
                InstallDatabase(referenceDatabase.Path, response.Data);
                await preferencesManager.SetAppVersionForLastReferenceDatabaseSyncAsync(preferencesManager.AppVersion);
                referenceDatabase.InstalledWithAppVersion = preferencesManager.AppVersion;

                progressCallback?.Invoke(shouldUpdateLive ? ReferenceRatio : 100);

                successResult.ReferenceDbSynced = true;
                successResult.ReferenceDbSyncTime = DateTime.UtcNow;
                preferencesManager.TruckDeliveryCounters = new Dictionary<int, int>(); // clear delivery counters because they go off reference

                // The size is saved only when the download reported a positive total. Clearing
                // referenceRatio makes later progress weighting use the new size.
                if (referenceTotalSize > 0)
                {
                    await preferencesManager.SetReferenceDatabaseSizeInBytesAsync(referenceTotalSize);
                    referenceRatio = null;
                }
            }

            if (shouldUpdateLive)
            {
                var liveTotalSize = 0;
                // Reserved invoices from the current live database are sent with the live request;
                // the value is null when there are none.
                var invoices = GetInvoiceStrsToRelease();

                // The non-short-circuit & evaluates both sides. A null location compares as false.
                // The working location is dropped only when the reference request in this run
                // already received these same options.
                if ((options.NewWorkingLocation?.TId > 0) & shouldUpdateReference)
                {
                    options.NewWorkingLocation = null;
                }

                response = await databaseService.Get(liveDatabase.DatabaseType, options, invoices, (done, total) =>
                {
                    // Example with a 30/70 split when both are updated: halfway through the live
                    // download this reports 30 + 0.5 × 70 = 65.
                    var progress = (double)done / (double)total;
                    var areaSizeProgress = shouldUpdateReference
                                    ? ReferenceRatio + progress * LiveRatio
                                    : progress * 100;

                    liveTotalSize = (int)total;
                    progressCallback?.Invoke((int)areaSizeProgress);
                });

                if (response == null)
                {
                    return new DatabaseUpdateResult() { Success = false, Error = new ResponseErrorMessage(StatusCode.OtherError).Message };
                }
                if (response.IsInvalid)
                {
                    return UpdateFailedResult(response);
                }

                InstallDatabase(liveDatabase.Path, response.Data);
                await preferencesManager.SetAppVersionForLastLiveDatabaseSyncAsync(preferencesManager.AppVersion);
                liveDatabase.InstalledWithAppVersion = preferencesManager.AppVersion;

                // The live download is always the last step, so completion is reported as 100.
                progressCallback?.Invoke(100);

                successResult.LiveDbSynced = true;
                successResult.LiveDbSyncTime = DateTime.UtcNow;

                if (liveTotalSize > 0)
                {
                    await preferencesManager.SetLiveDatabaseSizeInBytesAsync(liveTotalSize);
                    liveRatio = null;
                }
            }

            // Queries both files afresh, ignoring the cache, which also refreshes the cached
            // flags. If either check fails, both files are deleted, and the error comes from the
            // last response received in this run.
            if (CanQuery(referenceDatabase, useCachedValue: false) && CanQuery(liveDatabase, useCachedValue: false))
            {
                return successResult;
            }

            DeleteDatabases();
            return UpdateFailedResult(response);
        }

        /// <summary>
        /// A whole percentage that is truncated, not rounded. For example, 30 MB out of 100 MB
        /// gives 0.3, reported as 30.
        /// </summary>
        private int ReferenceRatio
        {
            get
            {
                if (!referenceRatio.HasValue)
                {
                    referenceRatio = preferencesManager.ReferenceDatabaseSizeInBytes /
                                          (float)(preferencesManager.ReferenceDatabaseSizeInBytes + preferencesManager.LiveDatabaseSizeInBytes);
                }

                return (int)(referenceRatio.Value * 100);
            }
        }

        /// <summary>
        /// Computed the same way as ReferenceRatio, using the live size, so the two values add up
        /// to about 100.
        /// </summary>
        private int LiveRatio
        {
            get
            {
                if (!liveRatio.HasValue)
                {
                    liveRatio = preferencesManager.LiveDatabaseSizeInBytes /
                                (float)(preferencesManager.ReferenceDatabaseSizeInBytes + preferencesManager.LiveDatabaseSizeInBytes);
                }

                return (int)(liveRatio.Value * 100);
            }
        }

        /// <summary>
        /// Returns null when the databases are not installed, when the ReservedInvoices table
        /// cannot be queried, or when no invoices are found. Otherwise it returns a non-empty list.
        /// </summary>
        private List<string> GetInvoiceStrsToRelease()
        {
            if (!DatabasesInstalled || !CanQuery(liveDatabase.Path, "ReservedInvoices"))
                return null;

            var results = IoC.Resolve<InvoiceRepository>().GetAll().ToList();

            if (!results.Any())
                return null;

            return results;
        }

        private DatabaseUpdateResult UpdateFailedResult(ApiResponse<byte[]> response)
        {
            return new DatabaseUpdateResult { Success = false, Error = response.ErrorMsg, ErrorCode = response.ErrorCode };
        }

        /// <summary>
        /// The public check also requires a network connection; without one it always returns
        /// false.
        /// </summary>
        public bool ShouldUpdate()
        {
            return networkStatusProvider.IsOnline && (ShouldUpdate(referenceDatabase) || ShouldUpdate(liveDatabase));
        }

        private bool ShouldUpdate(MobileDatabase database)
        {
            return DatabaseInvalid(database) || DataIsExpired(database);
        }

        /// <summary>
        /// A database with no recorded sync counts as expired. For example, a live database last
        /// synced 4 hours ago is past its 3-hour interval.
        /// </summary>
        private bool DataIsExpired(MobileDatabase database)
        {
            var lastSync = database.DatabaseType == DatabaseType.Live
                ? preferencesManager.LastLiveDbSync
                : preferencesManager.LastReferenceDbSync;

            var currentTime = DateTime.UtcNow;

            if (lastSync.HasValue)
            {
                var timeSinceLastSync = currentTime - lastSync;
                var dataRefreshInterval = database.RefreshInterval;
                return timeSinceLastSync > dataRefreshInterval;
            }

            return true; // Return true if lastSync is null
        }

        private bool Installed(string databasePath)
        {
            return persistence.FileExists(databasePath);
        }

        private bool MatchesCurrentAppVersion(string appVersionForLastDatabaseSync)
        {
            return appVersionForLastDatabaseSync == preferencesManager.AppVersion;
        }

        /// <summary>
        /// Only a cached true value short-circuits. A cached false, or no entry, causes a real
        /// query, and the result is written back under the same key.
        /// </summary>
        private bool CanQuery(MobileDatabase database, bool useCachedValue)
        {
            var appData = IoC.Resolve<AppData>();
            var cachedValueKey = $"CanQuery_{database.DatabaseType}";

            if (useCachedValue && appData.Get<bool>(cachedValueKey))
                return true;

            var canQuery = CanQuery(database.Path, database.ValidityTable);
            appData.Set(cachedValueKey, canQuery);
            return canQuery;
        }

        /// <summary>
        /// Any exception counts as not queryable, whether it comes from a missing file, a corrupt
        /// file or a missing table. The using block closes the connection on every path.
        /// </summary>
        private bool CanQuery(string path, string validityTable)
        {
            try
            {
                using (var conn = new SQLiteConnection(path, SqliteFlags))
                {
                    conn.ExecuteScalar<int>("SELECT 1 FROM {0}".FormatUsing(validityTable));
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Takes the same lock as DeleteDatabases, and overwrites any existing file at the path.
        /// </summary>
        private void InstallDatabase(string databasePath, byte[] data)
        {
            lock (Lock)
            {
                persistence.WriteAllBytes(databasePath, data);
            }
        }

        /// <summary>
        /// Copies a database file to the app's external files folder, but only when the config flag
        /// is set and that folder exists. Every exception is swallowed.
        /// </summary>
        private void CopyToSdCard(string sourcePath)
        {
            try
            {
                if (!IoC.Resolve<IPropertiesReader>().Config.Common.LogSqlDatabasesToExternalStorage)
                {
                    Console.WriteLine("Want to access the sqlite databases on your PC? Set `logSqlDatabasesToExternalStorage` to true in your local.config.json.");
                    return;
                }

                if (!Directory.Exists("/storage/emulated/0/Android/data/com.telvinix.mono/files"))
                    return;

                const string destFolder = "/storage/emulated/0/Android/data/com.telvinix.mono/files/databases";
                Directory.CreateDirectory(destFolder);
                var destFile = destFolder + "/" + Path.GetFileName(sourcePath);
                File.Copy(sourcePath, destFile, overwrite: true);
                Console.WriteLine($"Wrote database to {destFile}. Use `adb pull \"{destFile}\"` to copy to your local PC.");
            }
            catch { } // drop on the floor
        }

        /// <summary>
        /// Starting a key that already exists resets its count to zero.
        /// </summary>
        public static void StartCommandCount(string key)
        {
            lock (CommandLock)
            {
                commandCounts[key] = 0;
            }
        }

        /// <summary>
        /// Returns the count and removes the key; a key that was never started returns 0.
        /// </summary>
        public static int FinishCommandCount(string key)
        {
            lock (CommandLock)
            {
                if (commandCounts.TryGetValue(key, out var outValue))
                {
                    commandCounts.Remove(key);
                    return outValue;
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Each sync time is set only for a database that was synced, and is otherwise left at
    /// default(DateTime).
    /// </summary>
    public class DatabaseUpdateResult
    {
        public bool Success { get; set; }
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public bool LiveDbSynced { get; set; }
        public bool ReferenceDbSynced { get; set; }
        public DateTime LiveDbSyncTime { get; set; }
        public DateTime ReferenceDbSyncTime { get; set; }
    }
}
