using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The ActionSync modal: sends the signed-in user's saved records to the server with progress,
    /// and returns the ActionManager.SyncResult to the screen that opened it.
    /// </summary>
    public class ActionSyncController : ProgressModalController<ActionSyncController>
    {
        private bool started;

        public ActionSyncController(IProgressAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            if (started)
            {
                return;
            }

            started = true;

            // A background push already sends these records; a second push would race it.
            if (ActionManager.IsSyncRunning())
            {
                Adapter.CancelAndDismiss();
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
                return;
            }

            ReportProgress(0);
            var result = await new ActionManager().SaveToServerAsync(ReportProgress);
            Adapter.PlaySound(result.Success ? Sound.SyncSuccess : Sound.SyncFailed);
            Adapter.SuccessAndDismiss(result);
        }
    }
}
