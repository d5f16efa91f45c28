/*
 * Shows a confirmation step for an action that has a linked transfer action. Initialization looks
 * up that transfer action by id, puts its name into the adapter's instruction and button text, and
 * hands the adapter two callbacks. Both callbacks need a Yes answer before calling Next. Only the
 * save-and-transfer path first logs an event and stores a transfer request in AppData under the
 * "transferActionRequest" key.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ConfirmActionTransferController : BaseActionController<IConfirmActionTransferAdapter, BaseAction, ConfirmActionTransferController>
    {
        private readonly LookupRepository lookupRepository;
        private readonly AppData appData;
        private readonly IEventTracker eventTracker;
        private readonly DeviceConfig deviceConfig;

        /// <summary>
        /// Set in InitializeAsync, and Save and SaveAndTransfer read its Name, so neither callback
        /// may run before initialization has finished.
        /// </summary>
        private MobileAction TransferAction { get; set; }

        public ConfirmActionTransferController(IConfirmActionTransferAdapter adapter)
            : base(adapter)
        {
            lookupRepository = IoC.Resolve<LookupRepository>();
            appData = IoC.Resolve<AppData>();
            eventTracker = IoC.Resolve<IEventTracker>();

            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Calling Value on the nullable TransferActionId makes a transfer id a precondition of
            // this screen; a null id throws InvalidOperationException here, before any adapter
            // text is set.
            TransferAction = lookupRepository.GetMobileActionById(Action.TransferActionId.Value);

            Adapter.CanContinue = false;
            Adapter.TransferInstruction = LocalizableStrings.TransferActionInstruction.FormatUsing(TransferAction.Name);
            Adapter.SaveAndTransferButtonText = LocalizableStrings.SaveAndTransferButton.FormatUsing(TransferAction.Name);

            // The adapter holds these method groups and runs them itself, so each one runs only
            // when the adapter calls it, never from this controller.
            Adapter.Save = Save;
            Adapter.SaveAndTransfer = SaveAndTransfer;
        }
        
        private async Task Save()
        {
            // If the user answers No, nothing happens and the controller stays on this step; if
            // Yes, Next is called without storing any transfer request.
            if( await Adapter.ConfirmAsync(LocalizableStrings.ConfirmSaveAndExitTitle, LocalizableStrings.ConfirmSaveAndExitTransfer, LocalizableStrings.Yes, LocalizableStrings.No) )
                await Next();
        }

        private async Task SaveAndTransfer()
        {
            if( await Adapter.ConfirmAsync(LocalizableStrings.ConfirmSaveAndTransferTitle, LocalizableStrings.ConfirmSaveAndTransfer.FormatUsing(TransferAction.Name), LocalizableStrings.Yes, LocalizableStrings.No) )
            {
                // Storing the request before awaiting Next means it is already in AppData when the
                // flow moves on.
                SetDataForActionTransfer();
                await Next();
            }
        }

        private void SetDataForActionTransfer()
        {
            if( !Action.TransferActionId.HasValue )
                return;
            
            eventTracker.TrackEvent("Save and Transfer Action Data", null, null);

            var request = Action.GetTransferActionRequest();
            // ConfirmOverCapacityController writes to this same "transferActionRequest" key, so
            // requests from both screens share one slot.
            appData.Set("transferActionRequest", request);
        }
    }

}
