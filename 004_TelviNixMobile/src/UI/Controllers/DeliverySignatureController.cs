using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The customer's name and signature (or signing later) on a screen of their own after the
/// handover, where the device config moves them off the confirmation screen; a cash order's
/// payment is confirmed here too. The rules are those of the confirmation screen's signature.
/// </summary>
public class DeliverySignatureController(IDeliverySignatureAdapter adapter)
    : BaseActionController<IDeliverySignatureAdapter, DeliveryAction, DeliverySignatureController>(adapter)
{
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    private Input<string> signersNameInput;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // Typing a name turns sign-later off, since the signature is now being collected.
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

        Adapter.ShowCashReceivedConfirmation = Action.Order?.IsCashOrder ?? false;
        Adapter.CashReceivedChanged = CashReceivedChanged;
        Adapter.ShowSignatureControls = deviceConfig.HandoffSignatureFeature != FeatureTristateOptions.Hidden;
        // Branch transfers never demand a signer's name, even when the feature is Required.
        Adapter.ShowSignerNameRequired = deviceConfig.HandoffSignatureFeature == FeatureTristateOptions.Required && !Action.IsBranchTransfer;
        Adapter.ShowSignLater = Action.ShouldShowSignLater;
        Adapter.SignLater = Action.SignLater;
        Adapter.SignLaterChanged = SignLaterChanged;
        Adapter.SignersName = signersNameInput;
        Adapter.SignatureComponent.SignatureData = Action.SignatureData;
        Validate();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        Validate();
    }

    protected override bool ValidateNext() => IsValid();

    private void CashReceivedChanged(bool received)
    {
        var order = Action.Order;
        order.IsCashReceived = received;
        Action.Order = order;
        Validate();
    }

    /// <summary>
    /// Switching to sign-later discards a name or signature already given, once the driver
    /// confirms; declining resets the box.
    /// </summary>
    private async void SignLaterChanged(bool signLater)
    {
        if (signLater && (Action.SignersName.HasValue() || Action.HasSignature))
        {
            if (!await Adapter.ConfirmAsync(LocalizableStrings.SignLater, LocalizableStrings.ConfirmSignLaterMessage,
                    LocalizableStrings.Yes, LocalizableStrings.No))
            {
                Adapter.SignLater = false;
                return;
            }

            signersNameInput.Value = null;
            Action.SignatureData = null;
            Adapter.SignatureComponent.SignatureData = null;
        }

        Action.SignLater = signLater;
        Validate();
    }

    private void Validate()
    {
        Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
        Adapter.SignatureComponent.PromptText = Action.SignLater ? LocalizableStrings.UncheckSignLater
            : Action.SignersName.HasValue() ? LocalizableStrings.TapHereToSign : LocalizableStrings.EnterSignersNameFirst;
        Adapter.CanContinue = IsValid();

        // A signature given where it cannot be left for later is cleared before going back, unless
        // the device config allows going back.
        Adapter.GoBackErrorMessage = !Action.ShouldShowSignLater && !deviceConfig.AllowBackNavigationAfterSignatureOrReceiptPrint && Action.HasSignature
            ? LocalizableStrings.ClearSignatureToGoBack
            : null;
    }

    private bool IsValid()
    {
        // A cash order's payment must not be marked as not received; an unanswered one does not block.
        if (Action.Order is { IsCashOrder: true, IsCashReceived: false })
            return false;

        return deviceConfig.HandoffSignatureFeature != FeatureTristateOptions.Required || Action.IsBranchTransfer
            || Action.SignersName.HasValue() && Action.HasSignature;
    }
}
