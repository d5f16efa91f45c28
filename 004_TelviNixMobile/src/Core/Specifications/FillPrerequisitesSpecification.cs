/*
 * Gates the fill action on rack-fill devices. Besides loaded device config, it requires network
 * connectivity, judged by the shared network specification, and, outside a transfer, an empty
 * action cache. Other action ids or fill modes pass once config is loaded. A failure sets
 * LocalizedErrorMessage, so read the message after IsSatisfied returns false. A missing config
 * returns false without setting it, so the previous value remains.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class FillPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly IDeviceConfigManager deviceConfigManager;
        private readonly NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec;
        private readonly ActionCache actionCache;

        public FillPrerequisitesSpecification(IDeviceConfigManager deviceConfigManager,
                                              ActionCache actionCache,
                                              NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec)
        {
            this.deviceConfigManager = deviceConfigManager;
            this.actionCache = actionCache;
            this.networkConnectivitySpec = networkConnectivitySpec;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var deviceConfig = deviceConfigManager.Current;
            if (deviceConfig == null) return false;

            if (ActionId != (int) SystemActions.Fill
                || deviceConfig.FillActionTAMobile7 != TAMobile7FillActions.RackFill)
                return true;

            // The network spec's ActionId is not set here, so its check runs under whatever id
            // that instance already holds.
            if (!networkConnectivitySpec.IsSatisfied(mobileAction, transferRequest))
            {
                LocalizedErrorMessage = networkConnectivitySpec.LocalizedErrorMessage;
                return false;
            }

            // A transfer request bypasses the cache check; otherwise any cached action blocks,
            // with the message telling a running sync apart from records still waiting.
            if (transferRequest == null && actionCache.Any())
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
