/*
 * Collects the signer's name and signature for a customer audit and decides whether the user may
 * continue. InitializeAsync binds the name input to both the action and the signature component,
 * loads the stored signature and line items, and validates. It then checks whether the audit data
 * is stale. Validate reruns on every name change and on each refresh. Signing is enabled only once
 * a name exists, and a name plus a signature are required to continue only when the online
 * signature feature is Required.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CustomerAuditCollectSignatureController : BaseActionController<ICustomerAuditCollectSignatureAdapter, CustomerAuditAction, CustomerAuditCollectSignatureController>
    {
        private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        private readonly INetworkStatusProvider networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        private Input<string> signersNameInput;
        public CustomerAuditCollectSignatureController(ICustomerAuditCollectSignatureAdapter adapter) : base(adapter) { }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            
            // Each name change writes to the action and to the signature component before
            // revalidating, so both hold the same name.
            signersNameInput = new Input<string>(Action.SignersName, name =>
            {
                Action.SignersName = name;
                Adapter.SignatureComponent.SignersName = name;
                Validate();
            });
            Adapter.SignersName = signersNameInput;

            Adapter.ShowSignerNameRequired =
                deviceConfig.CustomerAuditOnlineSignatureFeature == FeatureTristateOptions.Required;
            Adapter.SignatureComponent.SignatureData = Action.SignatureData;
            Adapter.LineItems = Action.GetOrderedLineItems();
            Validate();
            
            // The stale-data check runs last, so the screen is already filled in when a prompt
            // appears.
            await CheckForStaleAuditData();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            Validate();
        }

        /// <summary>
        /// When offline, only an error is shown. When online with out-of-date status, the user is
        /// asked; a yes updates the status and reloads the line items, and a no keeps the current
        /// data.
        /// </summary>
        private async Task CheckForStaleAuditData()
        {
            if (networkStatusProvider.IsOffline)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotCheckForStaleDataMessage,
                    LocalizableStrings.NetworkUnavailableTitle);
            }
            else if(!Action.AuditStatusInfoIsCurrent())
            {
                if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmRetrieveLatestAuditDataTitle,
                        LocalizableStrings.ConfirmRetrieveLatestAuditDataMessage,
                        LocalizableStrings.ConfirmRetrieveLatestAuditDataYesButton, LocalizableStrings.No))
                {
                    await Action.UpdateAuditStatusInfo(Adapter);
                    Adapter.LineItems = Action.GetOrderedLineItems();
                }
            }
        }
        
        protected void Validate()
        {
            Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
            Adapter.SignatureComponent.PromptText = signersNameInput.Value.HasValue()
                ? LocalizableStrings.TapHereToSign
                : LocalizableStrings.EnterSignersNameFirst;

            Adapter.CanContinue = IsValid();
        }

        private bool IsValid()
        {
            // When the feature is not Required, continuing is allowed even without a name or
            // signature.
            return deviceConfig.CustomerAuditOnlineSignatureFeature != FeatureTristateOptions.Required || HasSignerNameAndSignature();
        }

        private bool HasSignerNameAndSignature()
        {
            return Action.SignersName.HasValue() && Action.HasSignature;
        }
    }
}
