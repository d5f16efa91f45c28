/*
 * Blocks the fill action only when the action id is fill and the device uses rack fill. In that
 * case it needs the shared network check to pass and, for a new fill with no transfer request, an
 * empty action cache. Any other action passes once a device configuration exists.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications 
{
    public class FillPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly IDeviceConfigManager deviceConfigManager;
        private readonly ActionCache actionCache;
        private readonly NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec;

        public FillPrerequisitesSpecification(IDeviceConfigManager deviceConfigManager, ActionCache actionCache, NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec)
        {
            this.deviceConfigManager = deviceConfigManager;
            this.actionCache = actionCache;
            this.networkConnectivitySpec = networkConnectivitySpec;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var deviceConfig = this.deviceConfigManager.Current;
            if (deviceConfig == null)
            {
                // Fails without setting a message, so LocalizedErrorMessage may still be null or
                // hold an earlier failure.
                return false;
            }
            
            if (ActionId != LegacyActionIds.Fill || deviceConfig.FillActionTAMobile7 != TAMobile7FillActions.RackFill )
            {
                return true;
            }
            
            // The network check decides by its own ActionId, which this class does not set.
            if (!this.networkConnectivitySpec.IsSatisfied(mobileAction, transferRequest))
            {
                LocalizedErrorMessage = this.networkConnectivitySpec.LocalizedErrorMessage;
                return false;
            }
                
            // Only new fills are blocked while cached actions remain. The message says whether a
            // sync is already running or records are simply unsynced.
            if (transferRequest == null && this.actionCache.Any(null))
            {
                LocalizedErrorMessage = ActionManager.IsSyncRunning()
                    ? LocalizableStrings.SyncInProgress
                    : LocalizableStrings.UnsyncedFillRecords;
                
                return false;
            }

            return true;
        }

        public string LocalizedErrorMessage { get; private set; }
    }
}
