/*
 * Sends every cached action to support as an invalid item, inside a progress modal, and then tells
 * the user whether the push succeeded. It first refuses while a sync is running or when there is
 * nothing to send. Before that it may clean invalid media files. The static IsRunning flag is true
 * only while the send is in progress, and the started field keeps a repeated initialization from
 * sending a second time.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SendToSupportController
        : ProgressModalController<SendToSupportController>
    {
        /// <summary>
        /// Set only after the sync check passes, so a run refused because a sync was in progress
        /// can be started again by a later initialization.
        /// </summary>
        private bool started;
        private readonly ServerConfiguration serverConfig;
        private readonly IPreferencesManager prefManager;
        private readonly ActionCache actionCache;

        /// <summary>
        /// Static, so other code can see a send in progress; the finally block clears it on every
        /// exit from the try, including early returns.
        /// </summary>
        public static bool IsRunning { get; private set; }

        public SendToSupportController(IProgressAdapter adapter)
            : base(adapter)
        {
            serverConfig = IoC.Resolve<IPreferencesManager>().ServerConfig;
            prefManager = IoC.Resolve<IPreferencesManager>();
            actionCache = IoC.Resolve<ActionCache>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            if (started)
            {
                return;
            }

            await SendToSupport();
        }

        private async Task SendToSupport()
        {
            ItemPushResult itemPushResult = null;

            try
            {
                // This check comes before IsRunning and started are set, so a refused attempt
                // leaves both unchanged.
                if (ActionManager.IsSyncRunning())
                {
                    await CancelAndShowError(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
                    return;
                }

                IsRunning = true;

                started = true;

                var currentUserId = prefManager.AuthenticationSession.UserId;
                // When cleaning reports true the user is told first and sending carries on.
                if (actionCache.CleanInvalidMediaFiles())
				{
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.CleanedInvalidMediaFiles);
                }

                // Materialized once so the item count for progress and the pushed items are the
                // same list.
                var itemsToSend = actionCache.MapAllToInvalidItems(currentUserId, serverConfig.BaseUrl).ToList();
                if (itemsToSend.None())
                {
                    await CancelAndShowError(LocalizableStrings.NoRecordsToSendToSupportMessage, LocalizableStrings.NoRecordsToSendToSupportTitle);
                    return;
                }

                // Progress starts at item 1 of itemsToSend.Count and is passed to ReportProgress.
                var syncTaker = SupportItemPushService.Create(new ProgressStatus
                {
                    CurrentItem = 1,
                    TotalItems = itemsToSend.Count,
                    ProgressCallBack = ReportProgress
                });

                itemPushResult = await syncTaker.Push(itemsToSend);;
                Adapter.SuccessAndDismiss(itemPushResult);
            }
            catch (System.Exception ex)
            {
                // itemPushResult stays null here, so after the finally the failure sound and
                // message are also shown.
                IoC.Resolve<IEventTracker>().TrackException(ex);
                Adapter.CancelAndDismiss();
            }
            finally
            {
                IsRunning = false;
            }

            // The early returns above exit the method, so this outcome report runs only after a
            // push was attempted.
            if (itemPushResult?.Success == true)
            {
                Adapter.ShowToast(LocalizableStrings.ActionsSentToSupport);
            }
            else
            {
                Adapter.PlaySound(Sound.SyncFailed);
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.ActionsSendToSupportFailure, string.Empty);
            }
        }

        private async Task CancelAndShowError(string message, string title)
        {
            // The progress modal is dismissed before the error dialog is awaited.
            Adapter.CancelAndDismiss();
            await Adapter.ShowErrorMessageAsync(message, title);
        }
    }
}
