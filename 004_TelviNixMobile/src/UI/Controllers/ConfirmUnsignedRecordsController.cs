using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The customer signs the chosen unsigned deliveries at once: the signer's name and the signature
/// (which the signature screen keeps on the action), or the deliveries go without a signature. The
/// deliveries take them on Next, so the receipts printed after this step carry the signer.
/// </summary>
public class ConfirmUnsignedRecordsController : BaseActionController<IConfirmUnsignedRecordsAdapter, SignMultipleRecordsAction, ConfirmUnsignedRecordsController>
{
    private Input<string> signersNameInput;

    public ConfirmUnsignedRecordsController(IConfirmUnsignedRecordsAdapter adapter) : base(adapter)
    {
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var count = Action.SelectedDeliveries?.Count ?? 0;
        Adapter.DeliveriesSelectedMessage = count == 1
            ? LocalizableStrings.SingularUnsignedDeliveryMessage
            : LocalizableStrings.MultipleUnsignedDeliveriesMessageX0.FormatUsing(count.ToCultureString());
        signersNameInput = new Input<string>(Action.SignersName, name =>
        {
            Action.SignersName = name;
            Adapter.SignatureComponent.SignersName = name;
            Validate();
        });
        Adapter.SignersName = signersNameInput;
        Adapter.SyncWithoutSigning = Action.SyncWithoutSignature;
        Adapter.SyncWithoutSigningChanged = syncWithoutSigning =>
        {
            Action.SyncWithoutSignature = syncWithoutSigning;
            Validate();
        };
        Validate();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        Validate();
    }

    protected override void BeforeNext()
    {
        foreach (var delivery in Action.SelectedDeliveries.OfType<DeliveryAction>())
        {
            delivery.SignatureData = Action.SignatureData;
            delivery.SignersName = Action.SignersName;
        }
    }

    private void Validate()
    {
        Adapter.SignatureComponent.SignersName = Action.SignersName;
        Adapter.SignatureComponent.SignatureData = Action.SignatureData;
        Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
        Adapter.SignatureComponent.PromptText = Action.SignersName.HasValue() ? LocalizableStrings.TapHereToSign : LocalizableStrings.EnterSignersNameFirst;
        Adapter.CanContinue = Action.SyncWithoutSignature || (Action.SignersName.HasValue() && Action.HasSignature);
    }
}
