/*
 * Prepares the audit-name step of a customer audit action. The name field is an Input bound to the
 * action's CustomerAuditName data. It is prefilled from the last audit when that audit is recent,
 * and a warning is set when the device is in Online audit mode.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using System;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CustomerAuditEnterNameController : BaseActionController<ICustomerAuditEnterNameAdapter, CustomerAuditAction, CustomerAuditEnterNameController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly IPreferencesManager preferencesManager;

        private Input<string> auditNameInput;

        public CustomerAuditEnterNameController(ICustomerAuditEnterNameAdapter adapter)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        protected override async System.Threading.Tasks.Task InitializeAsync()
        {
            await base.InitializeAsync();

            var lastAudit = preferencesManager.LastAudit;

            // The Input reads its starting value from the action data, and its save callback
            // writes edits back under the same key.
            auditNameInput = new Input<string>(
                Action.GetActionData<string>(ActionDataType.CustomerAuditName),
                save => Action.SetActionData(ActionDataType.CustomerAuditName, save));
            
            Adapter.AuditName = auditNameInput;

            // The previous audit name is reused only if that audit was created less than 24 hours
            // ago. For example, an audit created 23 hours earlier prefills the field, but one from
            // 25 hours earlier does not.
            if (lastAudit != null && DateTime.UtcNow - lastAudit.Created < new TimeSpan(24, 0, 0))
                auditNameInput.Value = lastAudit.Name;

            ShowOnlineAuditWarningIfNecessary();
        }

        private void ShowOnlineAuditWarningIfNecessary()
        {
            if (deviceConfig.CustomerAuditMode == CustomerAuditModes.Online)
            {
                Adapter.WarningMessage = LocalizableStrings.InFallbackCustomerAuditModeWarning;
            }
        }
    }
}
