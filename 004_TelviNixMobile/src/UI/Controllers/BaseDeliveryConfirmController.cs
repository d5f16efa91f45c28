/*
 * Drives the delivery handover screen's signer name, signature and sign-later controls.
 * InitializeAsync wires an Input whose callback writes the name into the action and the signature
 * component. It then configures adapter visibility from DeviceConfig and the action. Validate is
 * run after each change, including initialize, refresh and sign-later toggles. It keeps CanSign,
 * CanContinue, the prompt text and the back-navigation message in step with the action. IsValid
 * also gates ValidateNext. Name edits also save the current action for crash recovery.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class BaseDeliveryConfirmController<TActionAdapter, TController> : BaseActionController<TActionAdapter, BaseDeliveryAction, TController>
        where TActionAdapter : class, IBaseDeliveryConfirmAdapter
        where TController : BaseDeliveryConfirmController<TActionAdapter, TController>
    {
        private bool isSignatureControlsShown;
        private bool initialized;
        private Input<string> signersNameInput;

        protected readonly DeviceConfig DeviceConfig;

        protected BaseDeliveryConfirmController(TActionAdapter adapter)
            : base(adapter)
        {
            DeviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            // base.InitializeAsync runs on every call, but the input and adapter wiring below
            // happen once. A second call would otherwise replace the input instance.
            if (initialized) { return; }
            initialized = true;
            // Typing a name clears sign-later on both the action and the adapter, so a named
            // signer cannot also defer signing.
            signersNameInput = new Input<string>(Action.SignersName, name =>
            {
                Action.SignersName = name;
                Adapter.SignatureComponent.SignersName = name;
                if (name.HasValue())
                {
                    Action.SignLater = false;
                    Adapter.SignLater = false;
                }
                Validate();
                SaveCrashRecovery();
            });
            var showSignatureAfterHandover = Action is DeliveryAction action && action.ShowSignatureScreenAfterConfirmation;
            // Signature controls are hidden when the feature is Hidden. They are also hidden when
            // a DeliveryAction defers the signature screen until after confirmation.
            isSignatureControlsShown = DeviceConfig.HandoffSignatureFeature != FeatureTristateOptions.Hidden && !showSignatureAfterHandover;
            Adapter.ShowSignLater = Action.ShouldShowSignLater && !showSignatureAfterHandover;
            Adapter.SignLater = Action.SignLater;
            Adapter.SignLaterChanged = SignLaterChanged;
            Adapter.ShowSignatureControls = isSignatureControlsShown;
            Adapter.ShowSignerNameRequired = DeviceConfig.HandoffSignatureFeature == FeatureTristateOptions.Required && !Action.IsBranchTransfer;
            Adapter.SignersName = signersNameInput;
            Adapter.SignatureComponent.SignatureData = Action.SignatureData;
            Adapter.SignatureComponent.PromptText = SignaturePrompt;
            Validate();
        }

        /// <summary>
        /// Sign-later takes priority over the name check. With it off, an empty or null name yields
        /// the enter-name-first prompt.
        /// </summary>
        private string SignaturePrompt
        {
            get
            {
                if (Action.SignLater) { return LocalizableStrings.UncheckSignLater; }
                return (signersNameInput?.Value).HasValue() ? LocalizableStrings.TapHereToSign : LocalizableStrings.EnterSignersNameFirst;
            }
        }

        /// <summary>
        /// Turning sign-later on when a name or signature already exists asks for confirmation. Yes
        /// clears both. No unchecks the adapter box and leaves Action.SignLater unchanged.
        /// </summary>
        private async Task SignLaterChanged(bool signLater)
        {
            var signature = Action.SignatureData?.Bytes;
            if (signLater && (signersNameInput.Value.HasValue() || signature.HasContent()))
            {
                if (await Adapter.ConfirmAsync(LocalizableStrings.SignLater,
                    LocalizableStrings.ConfirmSignLaterMessage, LocalizableStrings.Yes, LocalizableStrings.No))
                {
                    ClearSignersNameAndSignature();
                }
                else
                {
                    Adapter.SignLater = false;
                    return;
                }
            }

            Action.SignLater = signLater;
            Validate();
        }

        private void ClearSignersNameAndSignature()
        {
            signersNameInput.Value = null;
            Action.SignatureData = null;
            Adapter.SignatureComponent.SignatureData = null;
        }

        protected void Validate()
        {
            Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
            Adapter.CanContinue = IsValid();
            Adapter.SignatureComponent.PromptText = SignaturePrompt;
            SetBackBehavior();
        }

        private void SetBackBehavior()
        {
            // Back navigation is blocked with an error only when all of these hold: sign-later is
            // unavailable, the device config disallows going back after signing, and signature
            // data has content.
            if (!SignLaterEnabled && !DeviceConfig.AllowBackNavigationAfterSignatureOrReceiptPrint && (Action.SignatureData?.HasContent ?? false))
            {
                Adapter.GoBackErrorMessage = LocalizableStrings.ClearSignatureToGoBack;
            }
            else
            {
                Adapter.GoBackErrorMessage = null;
            }
        }

        private bool SignLaterEnabled => Action.ShouldShowSignLater;

        /// <summary>
        /// For a DeliveryAction, pricing-required orders fail if any selected line ships a positive
        /// quantity without an effective unit price. Cash orders fail while cash is explicitly not
        /// received, unless signing happens after the confirmation screen.
        /// </summary>
        private bool IsValid()
        {
            if (Action is DeliveryAction deliveryAction)
            {
                if (deliveryAction.Order?.IsPricingRequired ?? false)
                {
                    if (deliveryAction.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedWithoutCharges).Any(l => l.ActualShipQuantityTotal > 0 && !l.EffectiveUnitPrice.HasValue)) { return false; }
                }
                if (!DeviceConfig.SignAfterConfirmationScreen && (deliveryAction.Order?.IsCashOrder ?? false))
                {
                    if (deliveryAction.Order?.IsCashReceived == false) { return false; }
                }
            }

            // Example: with controls shown, feature Required and not a branch transfer, valid only
            // if the name is set and HasSignature is true. With controls hidden, or feature
            // Optional, valid.
            return !isSignatureControlsShown || (DeviceConfig.HandoffSignatureFeature != FeatureTristateOptions.Required || Action.IsBranchTransfer || HasSignerNameAndSignature());
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            // The input may still be null if refresh runs before initialization has created it.
            if (signersNameInput != null)
            {
                signersNameInput.Value = Action.SignersName;
            }
            Validate();
        }

        protected override bool ValidateNext()
        {
            return IsValid();
        }

        private bool HasSignerNameAndSignature()
        {
            return Action.SignersName.HasValue() && Action.HasSignature;
        }
    }
}
