/*
 * Gates lot label printing. The device must support printing and a device configuration must
 * exist. For the print lot labels action, the configuration also needs a lot label template and
 * the shared network check must pass. The capability check runs before the action id is read, so a
 * device that cannot print fails for every action this instance guards.
 */
using ServiceStack;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class PrintLotLabelsPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly ICapabilities capabilities;
        private readonly IDeviceConfigManager deviceConfigManager;
        private readonly NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec;

        public PrintLotLabelsPrerequisitesSpecification(ICapabilities capabilities, IDeviceConfigManager deviceConfigManager, NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec)
        {
            this.capabilities = capabilities;
            this.deviceConfigManager = deviceConfigManager;
            this.networkConnectivitySpec = networkConnectivitySpec;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            if (this.capabilities.CanPrint == false)
            {
                this.LocalizedErrorMessage = LocalizableStrings.PrintLotLabelsActionPrequisiteAndroidOnlyMessage;
                // The message ends up in LocalizedErrorMessage, where callers read why the action
                // is unavailable.
                return false;
            }

            var deviceConfig = this.deviceConfigManager.Current;

            if (deviceConfig is null)
            {
                // Fails without setting a message, leaving null or an earlier message.
                return false;
            }
            
            if (ActionId != LegacyActionIds.PrintLotLabels)
            {
                return true;
            }

            // The template is checked before connectivity, so a missing template is reported even
            // while offline.
            if (deviceConfig.LotLabelZPL.IsEmpty())
            {
                this.LocalizedErrorMessage = LocalizableStrings.PrintLotLabelsActionPrequisiteMissingTemplateMessage;
                return false;
            }

            // The network check decides by its own ActionId, which is not set from here.
            if (!this.networkConnectivitySpec.IsSatisfied(mobileAction, transferRequest))
            {
                LocalizedErrorMessage = this.networkConnectivitySpec.LocalizedErrorMessage;
                return false;
            }
            
            return true;
        }

        public string LocalizedErrorMessage { get; private set; }
    }
}
