/*
 * Drives a replace-barcode step where the user identifies an asset by either a tag or a serial
 * number. Both inputs are backed by the action's data store: every change writes the value back
 * and reruns Validate, which decides which fields are editable and whether the user can continue.
 * Tags come from a modal scan view or from a hardware scan checked against the tag specification.
 * Before moving on, ValidateNextAsync checks an entered tag with AssetEntryValidator.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core;

namespace TelviNix.Mobile.UI.Controllers;

public class ReplaceBarcodeEnterAssetController : BaseActionController<IReplaceBarcodeEnterAssetAdapter, ReplaceBarcodeAction, ReplaceBarcodeEnterAssetController>
{
    private readonly INavigationProvider navigationProvider;
    private Input<ScannedItem> tagInput;
    private Input<string> serialNumberInput;

    public ReplaceBarcodeEnterAssetController(IReplaceBarcodeEnterAssetAdapter adapter) : base(adapter)
    {
        this.navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
        await base.InitializeAsync();

        // The initial value is read from action data, so values stored earlier in the action
        // reappear here.
        this.tagInput = new Input<ScannedItem>
        (
            initialValue: Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag),
            afterValueChanged: (s) =>
            {
                Action.SetActionData(ActionDataType.CurrentTag, s);
                Validate();
            }
        );

        Adapter.Tag = this.tagInput;
        Adapter.ScanTag = ScanTag;

        this.serialNumberInput = new Input<string>
        (
            initialValue: Action.GetActionData<string>(ActionDataType.CurrentSerialNumber),
            afterValueChanged: (s) =>
            {
                Action.SetActionData(ActionDataType.CurrentSerialNumber, s);
                Validate();
            }
        );

        Adapter.SerialNumber = this.serialNumberInput;

        // Runs once so the adapter flags match the restored values before any edit happens.
        Validate();
    }

    private async Task ScanTag()
    {
        var options = new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanTag,
            ItemType = TelviNix.Mobile.Core.Specifications.ScanItemType.Tag
        };

        var scanResult = await this.navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, Infrastructure.Interfaces.MobileViews.ScanItems, options);
        // Only the first scanned item is used, and it is ignored unless it carries a tag value.
        if (scanResult.HasItems())
        {
            var scanned = scanResult[0];
            if (scanned.TagValueOrDefault().HasValue())
            {
                Action.SetActionData(ActionDataType.CurrentTag, scanned);
                this.tagInput.Value = scanResult[0];
            }
        }
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.Tag);

        var scanned = ScannedItem.FromHardwareScan(value);

        // Assigning the input fires its afterValueChanged callback, which stores the tag and
        // re-validates.
        if (specification.IsSatisfiedBy(scanned) && scanned.TagValueOrDefault().HasValue())
        {
            this.tagInput.Value = scanned;
            NotifyUser(true);
            return;
        }

        // Falls back to the generic invalid-tag message when the specification gives none.
        Adapter.ShowToast(specification.LocalizedErrorMessageFor(scanned) ?? LocalizableStrings.InvalidAssetTagErrorMessage);
        NotifyUser(false);
        await Task.FromResult(true);
    }

    protected override async Task<bool> ValidateNextAsync()
    {
        var tag = Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag);
        // Only the tag is checked here; a serial-number-only entry skips this block and returns
        // true.
        if (tag != null && tag.Tag.Value.HasValue())
        {
            // Manual entry, make sure the code entered doesn't exist duplicately within this batch
            var assetEntry = new AssetEntry
            {
                Tag = tag.Tag,
                EnteredAt = DateTime.UtcNow
            };

            // A false result blocks navigation; the validator reports through NotifyUser and the
            // toast callback.
            if (!await IoC.Resolve<AssetEntryValidator>().ValidateManualEntry
            (
                adapter: Adapter.CastAs<IAdapter>(),
                asset: assetEntry,
                notifyAction: NotifyUser,
                messageAction: (s) => Adapter.ShowToast(s)
            ))
            {
                return false;
            }
            
        }

        return true;
    }

    private void Validate()
    {
        var tag = Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag);
        // Presence is judged on the scrubbed serial number, not on the raw stored text.
        var serialNumber = Action.GetActionData<string>(ActionDataType.CurrentSerialNumber).ScrubAsSerialNumber();
        var haveTag = tag.TagValueOrDefault().HasValue();
        var haveSerialNumber = serialNumber != null && serialNumber.HasValue();

        //  Only allow entering one or the other but not both
        Adapter.CanEnterTag = !haveSerialNumber;
        // Example: tag present, serial empty gives CanEnterTag true and CanEnterSerialNumber
        // false. If both are present, both fields are locked, and continuing is still allowed.
        Adapter.CanEnterSerialNumber = !haveTag;
        Adapter.CanContinue = haveTag || haveSerialNumber;
    }
}
