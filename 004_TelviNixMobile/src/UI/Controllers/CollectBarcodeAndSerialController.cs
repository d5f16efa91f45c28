using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The first step of the key-field actions (add new, containers, bulk tanks, bundles and packs,
/// maintenance by key fields): the asset's barcode or serial number, typed or scanned. Next looks
/// the asset up when the action's sub type looks assets up, so that the steps after it (choosing
/// among the matches, entering key fields) know what was found.
/// </summary>
public class CollectBarcodeAndSerialController : BaseActionController<ICollectBarcodeAndSerialAdapter, KeyFieldAction, CollectBarcodeAndSerialController>
{
    private CollectBarcodeAndSerialWithKeyFieldsComponentController component;

    public CollectBarcodeAndSerialController(ICollectBarcodeAndSerialAdapter adapter) : base(adapter)
    {
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

        await base.InitializeAsync();

        component = new CollectBarcodeAndSerialWithKeyFieldsComponentController(Adapter.CollectBarcodeAndSerialComponent, Adapter,
            new CollectBarcodeAndSerialWithKeyFieldsOptions
            {
                CanContinue = b => Adapter.CanContinue = b,
                CurrentAssets = Action.Assets.ToList(),
                EntryTypeUpdated = entryType => Action.EntryType = entryType,
                GetCurrentEntryType = () => Action.EntryType,
                GetCurrentSerialNumber = () => Action.CurrentSerialNumber,
                GetCurrentTag = () => Action.CurrentTag,
                IsAssetChoiceUnnecessary = () => !Action.IsAssetChoiceNeeded,
                IsKeyFieldEntryUnnecessary = () => !Action.IsKeyFieldEntryNeeded,
                MustScanTag = Action.MustScanTag,
                SerialNumberUpdated = serial => Action.CurrentSerialNumber = serial.ScrubAsSerialNumber(),
                TagUpdated = tag => Action.CurrentTag = tag.TagValueOrDefault().HasValue() ? tag : null,
                TemporaryTagTypesAllowed = Action.TemporaryTagTypesAllowed,
                ValidateAndLoadPossibleAssetMatches = LoadPossibleAssetMatches
            });
        component.Initialize();
    }

    /// <summary>
    /// Only the sub types that look assets up (or need the asset to exist) search the server here.
    /// </summary>
    private Task<bool> LoadPossibleAssetMatches() =>
        Action.ActionSubTypeUsesKeyField || Action.RequiresAssetToBeFound
            ? Action.ValidateAndLoadPossibleAssetMatches(this, false)
            : Task.FromResult(true);

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        component?.Refresh();
    }

    protected override async Task<bool> ValidateNextAsync() =>
        await base.ValidateNextAsync() && await component.ValidateNextAsync();

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();
        component?.Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();
        component?.Validate();
    }

    protected override Task HardwareScanReceived(string value, TagType tagType) =>
        component?.HardwareScanReceived(value, tagType) ?? Task.CompletedTask;
}
