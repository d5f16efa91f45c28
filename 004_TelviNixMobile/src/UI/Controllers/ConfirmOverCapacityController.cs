/*
 * Shows a confirmation step for a sort-container action that went over capacity. Initialization
 * sets the instruction and the list of over-capacity assets, chooses the next-button label from
 * the device config, and hands the adapter two callbacks. Each callback needs a Yes answer before
 * calling Next. Only save-and-start-new-sort logs an event and stores a TransferActionRequest
 * built from the current action id and its over-capacity assets. It uses the same
 * "transferActionRequest" AppData key as the transfer confirmation screen.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ConfirmOverCapacityController : BaseActionController<IConfirmOverCapacityAdapter, BaseSortContainerAction, ConfirmOverCapacityController>
    {
        private readonly AppData appData;
        private readonly IEventTracker eventTracker;

        public ConfirmOverCapacityController(IConfirmOverCapacityAdapter adapter)
            : base(adapter)
        {
            appData = IoC.Resolve<AppData>();
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.CanContinue = false;
            Adapter.Instruction = LocalizableStrings.OverCapacityInstruction;
            // The null-conditional means a missing OverCapacityDetails gives the adapter a null
            // asset list rather than throwing.
            Adapter.OverCapacityAssets = Action.OverCapacityDetails?.OverCapacityAssets;

            Adapter.SaveAndExit = Save;
            Adapter.SaveAndStartNewSort = SaveAndStartNewSort;

            // The config is resolved each time initialization runs, not kept in a field; when
            // SortForFillRecordMaterials is true the label reads MenuNext, otherwise MenuSave.
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            Adapter.NextLabel = deviceConfig.SortForFillRecordMaterials ? LocalizableStrings.MenuNext : LocalizableStrings.MenuSave;
        }

        private async Task Save()
        {
            // Answering No leaves the user on this step; answering Yes moves on through Next and
            // stores nothing in AppData.
            if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmSaveAndExitTitle, LocalizableStrings.ConfirmSaveAndExitOverCapacity, LocalizableStrings.Yes, LocalizableStrings.No))
                await Next();
        }

        private async Task SaveAndStartNewSort()
        {
            if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmSaveAndStartNewSortTitle, LocalizableStrings.ConfirmSaveAndStartNewSort, LocalizableStrings.Yes, LocalizableStrings.No))
            {
                SetDataForActionTransfer();
                await Next();
            }
        }

        /// <summary>
        /// The event is tracked first and the request stored afterwards, all before the caller
        /// awaits Next.
        /// </summary>
        private void SetDataForActionTransfer()
        {
            eventTracker.TrackEvent("Save and Start New Sort", null, null);

            var request = GetTransferActionRequest();
            appData.Set("transferActionRequest", request);
        }

        /// <summary>
        /// Assets stays null when OverCapacityDetails is null, which matches the null list the
        /// adapter was given during initialization.
        /// </summary>
        private TransferActionRequest GetTransferActionRequest()
        {
            return new TransferActionRequest
            {
                ActionId = Action.ActionId,
                Assets = Action.OverCapacityDetails?.OverCapacityAssets
            };
        }
    }
}
