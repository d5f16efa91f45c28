/*
 * Checks whether lot labels can be printed. Print capability is checked first, then loaded config.
 * For the PrintLotLabels action only, it then requires a lot label ZPL template and network
 * connectivity. Each failure except missing config sets LocalizedErrorMessage.
 */
using ServiceStack;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class PrintLotLabelsPrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private readonly ICapabilities capabilities;
        private readonly IDeviceConfigManager deviceConfigManager;
        private readonly NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec;

        public PrintLotLabelsPrerequisitesSpecification(ICapabilities capabilities,
                                                        IDeviceConfigManager deviceConfigManager,
                                                        NetworkConnectivityPrerequisitesSpecification networkConnectivitySpec)
        {
            this.capabilities = capabilities;
            this.deviceConfigManager = deviceConfigManager;
            this.networkConnectivitySpec = networkConnectivitySpec;
        }

        public int ActionId { private get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            // This runs before the ActionId check, so devices without printing fail every action
            // that uses this spec.
            if (!capabilities.CanPrint)
            {
                LocalizedErrorMessage = LocalizableStrings.PrintLotLabelsActionPrequisiteAndroidOnlyMessage;
                return false;
            }

            var deviceConfig = deviceConfigManager.Current;
            if (deviceConfig == null) return false;

            if (ActionId != (int) SystemActions.PrintLotLabels) return true;

            // A missing template blocks printing before the network is checked.
            if (deviceConfig.LotLabelZPL.IsEmpty())
            {
                LocalizedErrorMessage = LocalizableStrings.PrintLotLabelsActionPrequisiteMissingTemplateMessage;
                return false;
            }

            // As in the fill spec, the network spec is evaluated under its own ActionId, not this
            // one.
            if (!networkConnectivitySpec.IsSatisfied(mobileAction, transferRequest))
            {
                LocalizedErrorMessage = networkConnectivitySpec.LocalizedErrorMessage;
                return false;
            }

            return true;
        }

        public string LocalizedErrorMessage { get; private set; }
    }
}
