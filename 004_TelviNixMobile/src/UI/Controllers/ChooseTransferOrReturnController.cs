/*
 * Shows a modal that asks whether an asset should be transferred or returned. A toggle also
 * chooses whether more assets should be transferred, and the modal closes with a
 * ChooseTransferOrReturnResult that holds both choices. The toggle state lives in the controller
 * and is read only when a direction is chosen.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseTransferOrReturnOptions : IControllerOptions
{
    public string AssetIdentifier { get; set; }
    public string ProductCodeName { get; set; }
}

public class ChooseTransferOrReturnResult
{
    public bool IsTransfer { get; set; }
    public bool TransferAdditionalAssets { get; set; }
}

public class ChooseTransferOrReturnController : BaseModalController<IChooseTransferOrReturnAdapter, ChooseTransferOrReturnController>
{
    private readonly ChooseTransferOrReturnOptions options;
    /// <summary>
    /// Starts false and is flipped by each tap on the additional-assets option.
    /// </summary>
    private bool transferAdditionalAssets;
    
    public ChooseTransferOrReturnController(IChooseTransferOrReturnAdapter adapter, ChooseTransferOrReturnOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(IChooseTransferOrReturnAdapter adapter, ChooseTransferOrReturnOptions options) => new ChooseTransferOrReturnController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleChooseTransferOrReturn;
        // A missing identifier is shown as the localized Unknown text.
        Adapter.AssetIdentifier = options.AssetIdentifier ?? LocalizableStrings.Unknown;
        Adapter.ProductCodeName = options.ProductCodeName;

        Adapter.TransferClicked = () => SetDirection(true);
        Adapter.ReturnClicked = () => SetDirection(false);
        Adapter.TransferAdditionalAssetsClicked = TransferAdditionalAssets;
    }

    /// <summary>
    /// Each tap flips the flag. While it is on, Return is disabled, so the only direction left is
    /// Transfer. Example: two taps set it back to false and enable Return again.
    /// </summary>
    private void TransferAdditionalAssets()
    {
        transferAdditionalAssets = !transferAdditionalAssets;
        Adapter.ReturnEnabled = !transferAdditionalAssets;
    }

    /// <summary>
    /// The result copies the toggle's value at the moment a direction is picked.
    /// </summary>
    private void SetDirection(bool isTransfer)
    {
        Adapter.SuccessAndDismiss(new ChooseTransferOrReturnResult
        {   
            IsTransfer = isTransfer,
            TransferAdditionalAssets = transferAdditionalAssets
        });
    }
}
