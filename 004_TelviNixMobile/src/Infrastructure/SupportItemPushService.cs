/*
 * Uploads stored invalid items one at a time through the diagnostic service, and deletes each
 * item's stored file once its upload succeeds. Progress lives in the caller's ProgressStatus. The
 * loop updates it, and it also supplies the returned result, so counts continue from whatever it
 * held before. Failures never stop the loop, except when the server reports an expired user, which
 * ends the run so the normal login prompt can take place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public class SupportItemPushService
    {
        private readonly DiagnosticService diagnosticService;
        private readonly ProgressStatus progressStatus;
        private readonly IPersistence fileSystem;

        public SupportItemPushService(DiagnosticService diagnosticService, ProgressStatus progressStatus, IPersistence fileSystem)
        {
            this.diagnosticService = diagnosticService;
            this.progressStatus = progressStatus;
            this.fileSystem = fileSystem;
        }

        public static SupportItemPushService Create(ProgressStatus progressStatus)
        {
            return new SupportItemPushService(
                IoC.Resolve<DiagnosticService>(),
                progressStatus,
                IoC.Resolve<IPersistence>()
            );
        }

        public async Task<ItemPushResult> Push(IEnumerable<InvalidItem> invalidItems)
        {
            // For each item, submit it to the server, and remove the file on success or skip on failure
            foreach (var item in invalidItems)
            {
                try
                {
                    await diagnosticService.CaptureDeviceDataDump(item.Data);
                }
                catch (ServiceStack.WebServiceException wex)
                {
                    IoC.Resolve<ILogger>().Info(wex.ToString());
                    progressStatus.Success = false;
                    if (wex.IndicatesUserExpired())
                    {
                        // user needs to login again, bail out on syncing and allow normal auth prompt to take place
                        progressStatus.ErrorType = SyncErrorType.Unauthorized;
                        break;
                    }

                    // Reached only for server errors other than an expired user. The item's file
                    // stays in place and the loop moves on, so a later Unauthorized result can
                    // never be overwritten.
                    progressStatus.ErrorType = SyncErrorType.Other;
                    continue;
                }
                catch (Exception ex)
                {
                    IoC.Resolve<IEventTracker>().TrackException(ex, null);
                    progressStatus.Success = false;
                    progressStatus.ErrorType = SyncErrorType.Other;
                    continue;
                }
                fileSystem.DeleteFileIfExists(item.StoredPath);
                progressStatus.CurrentItem += 1;
                // Clamps the counter so it never passes TotalItems. For example, with TotalItems 5
                // and CurrentItem already 5, another success leaves it at 5.
                if (progressStatus.CurrentItem > progressStatus.TotalItems) { progressStatus.CurrentItem = progressStatus.TotalItems; }
                progressStatus.ReportProgress();
            }
            
            // Success is only ever set to false here, so a true result depends on the value the
            // caller put into progressStatus.
            return new ItemPushResult { Success = progressStatus.Success, ItemCount = progressStatus.CurrentItem, ErrorType = progressStatus.ErrorType }; ;
        }
    }
}
