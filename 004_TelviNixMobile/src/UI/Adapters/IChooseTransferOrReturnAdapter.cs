/*
 * Modal offering transfer, return or transfer more assets for an asset, where the return option
 * can be disabled.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IChooseTransferOrReturnAdapter : IModalAdapter
{
    string AssetIdentifier { set; }
    string ProductCodeName { set; }
    Action TransferClicked { set; }
    Action ReturnClicked { set; }
    bool ReturnEnabled { set; }
    Action TransferAdditionalAssetsClicked { set; }
}
