/*
 * Keeps persisted action states in a file-backed cache and answers per-user questions about them.
 * Lookups filter on both user id and server base URL, so the same user on another server is a
 * separate set, and they return the oldest-started action first. The two mapping methods build on
 * that lookup. CleanInvalidMediaFiles walks every stored action, drops media entries that cannot
 * be used, writes back only the actions that changed and reports each change to the event tracker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public class ActionCache : FileCache<ActionState>
    {
        public ActionCache()
            : base(nameof(ActionCache), null)
        {
        }

        /// <summary>
        /// A basic check to see if there are any unsent actions for this user
        /// </summary>
        public bool HasActionsToPushForCurrentUser(IPreferencesManager preferencesManager, bool includeInvalidItems = false)
        {
            // True when any cached action matches the signed-in user and the current server.
            // Because the || short-circuits, HasInvalidItems is consulted only when
            // includeInvalidItems is set and no such match exists.
            return Any(a => a.UserId == preferencesManager.AuthenticationSession.UserId && a.ServerConfig.BaseUrl == preferencesManager.ServerConfig.BaseUrl) ||
                (includeInvalidItems && HasInvalidItems());
        }

        /// <summary>
        /// Ordered by Started ascending, so callers receive the oldest action first.
        /// </summary>
        public IEnumerable<ActionState> GetByUser(int userId, string baseUrl) => Load().Where(a => a.UserId == userId && a.ServerConfig.BaseUrl == baseUrl).OrderBy(a => a.Started);

        /// <summary>
        /// Only actions whose MobileAction reports IsRealActon become invalid items, each one
        /// mapped from its StoredPath.
        /// </summary>
        public IEnumerable<InvalidItem> MapAllToInvalidItems(int userId, string baseUrl) => GetByUser(userId, baseUrl)
                .Where(a => a.MobileAction.IsRealActon)
                .Select(a => MapInvalidItem(a.StoredPath));

        /// <summary>
        /// Same lookup as above, narrowed to records flagged ShouldAutoSendFailedRecordToSupport.
        /// </summary>
        public IEnumerable<InvalidItem> MapFailedRecordsToInvalidItems(int userId, string baseUrl) => GetByUser(userId, baseUrl)
                .Where(a => a.ShouldAutoSendFailedRecordToSupport)
                .Select(a => MapInvalidItem(a.StoredPath));

        /// <summary>
        /// Fixes legacy data inconsistencies
        /// </summary>
        public bool CleanInvalidMediaFiles()
        {
            // Materialized once so the loop works on a fixed list while Update writes changes
            // back.
            var actions = Load().ToList();
            var revised = false; // watch for updates to json file and persist if found
            // These counters are declared outside the loop, so each tracked report carries the
            // totals gathered over all actions processed so far, not just the current one.
            int missingFiles = 0, zeroByteFiles = 0, otherIssues = 0;

            foreach (var revAction in actions)
            {
                // Null actions and actions without media are skipped untouched.
                if (revAction?.ActionMediaFiles != null && revAction.ActionMediaFiles.Count > 0)
                {
                    var initialMediaCount = revAction.ActionMediaFiles.Count;
                    
                    // Checks run in order and the first failure decides the bucket: a null entry
                    // or empty path counts as other, a path with no file counts as missing, an
                    // empty file counts as zero-byte, and any exception while reading file info
                    // counts as other.
                    revAction.ActionMediaFiles = revAction.ActionMediaFiles.Where(am =>
                    {
                        if (am == null || string.IsNullOrEmpty(am.FullPath))
                        {
                            otherIssues++;
                            return false;
                        }
                        if (!System.IO.File.Exists(am.FullPath))
                        {
                            missingFiles++;
                            return false;
                        }

                        // Additional validation: check file size
                        try
                        {
                            var fileInfo = new System.IO.FileInfo(am.FullPath);
                            if (fileInfo.Length == 0)
                            {
                                zeroByteFiles++;
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            otherIssues++;
                            return false;
                        }

                        return true;
                    }).ToList();
                    
                    // Only a changed count triggers a write and a report. Example: an action with
                    // three files, one missing and one empty, keeps one file, so it is updated and
                    // the report says two were removed.
                    if (initialMediaCount != revAction.ActionMediaFiles.Count)
                    {
                        Update(revAction);
                        TrackMediaFileCleanupException(initialMediaCount, revAction.ActionMediaFiles.Count, missingFiles, zeroByteFiles, otherIssues);
                        revised = true;
                    }
                }
            }
            // True if at least one action was rewritten.
            return revised;
        }

        private void TrackMediaFileCleanupException(int initialCount, int currentCount, int missingFiles, int zeroByteFiles, int otherIssues)
        {
            var exceptionMessage = $"Cleaned up invalid media files. Missing files: {missingFiles}, " +
                                   $"Zero-byte files: {zeroByteFiles}, Other issues: {otherIssues}, " +
                                   $"Total removed: {initialCount - currentCount}";
            
            // The exception is built only to carry the message to the tracker; it is never thrown.
            IoC.Resolve<IEventTracker>().TrackException(
                new Exception(exceptionMessage), 
                null);
        }
    }
}
