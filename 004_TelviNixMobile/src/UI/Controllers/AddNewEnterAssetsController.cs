using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Enters the new items of an add-new-item action one by one (AddContainer's EnterAssets step): the barcode, and the
/// serial number where the action lets it be keyed in; each item takes the product code and ownership chosen
/// before. A barcode already entered, or one the server already has when the action checks tags online, is not
/// added.
/// </summary>
public class AddNewEnterAssetsController : BaseActionController<IAddNewEnterAssetsAdapter, PersistedAction, AddNewEnterAssetsController>
{
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private readonly IBarcodeUnusedValidator barcodeUnusedValidator = IoC.Resolve<IBarcodeUnusedValidator>();
    private Input<ScannedItem> tagInput;
    private Input<string> serialNumberInput;

    public AddNewEnterAssetsController(IAddNewEnterAssetsAdapter adapter) : base(adapter)
    {
    }

    public static void Create(IAddNewEnterAssetsAdapter adapter) => _ = new AddNewEnterAssetsController(adapter);

    private IAddNewItemAction ItemAction => Action as IAddNewItemAction;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

        await base.InitializeAsync();

        tagInput = new Input<ScannedItem>(null, _ =>
        {
            Adapter.WarningMessage = null;
            Update();
        });
        serialNumberInput = new Input<string>(null, _ => Update());
        Adapter.Tag = tagInput;
        Adapter.TagPlaceholder = LocalizableStrings.PlaceholderTapToScan;
        Adapter.ScanTag = ScanTag;
        Adapter.SerialNumber = serialNumberInput;
        Adapter.SerialNumberPlaceholder = LocalizableStrings.PlaceholderSerialNumber;
        Adapter.AllowManualInputForSerialNumber = ItemAction?.AllowManualInputForSerialNumber ?? false;
        Adapter.AddAsset = AddAsset;
        Adapter.ViewDetails = () => _ = ViewDetails();
        Adapter.AssetCountViewDetails = () => _ = ViewDetails();
        Update();
    }

    private void Update()
    {
        Adapter.CanAddAsset = tagInput.Value.TagValueOrDefault().HasValue();
        Adapter.AssetCount = Action.Assets.Count().ToCultureString();
        Adapter.CanContinue = Action.Assets.Any();
    }

    /// <summary>
    /// The items entered so far with the ownership and product code chosen before; those removed there are
    /// removed from the action.
    /// </summary>
    private async Task ViewDetails()
    {
        var details = new AddNewDetails
        {
            Ownership = Action.GetActionData(ActionDataType.Ownership),
            ProductCode = Action.GetActionData(ActionDataType.ProductCode),
            Assets = Action.Assets.ToList()
        };
        var assets = await navigationProvider.ShowModalAsync<IEnumerable<AssetEntry>>(Adapter, MobileViews.AddNewViewDetails, null, details);
        if (assets != null)
        {
            Action.RemoveAssetsMatching(a => !assets.Contains(a));
            SaveCrashRecovery();
            Update();
        }
    }

    private async Task ScanTag()
    {
        var items = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems,
            new ScanItemsOptions { Title = LocalizableStrings.ViewTitleScanTag, ItemType = ScanItemType.Tag });
        if (items.HasItems() && items[0].TagValueOrDefault().HasValue())
        {
            tagInput.Value = items[0];
        }
    }

    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.Tag);
        var scannedItem = ScannedItem.FromHardwareScan(value);
        if (scannedItem.TagValueOrDefault().HasValue() && specification.IsSatisfiedBy(scannedItem))
        {
            tagInput.Value = scannedItem;
        }
        else
        {
            Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidAssetTagErrorMessage);
        }

        return Task.CompletedTask;
    }

    private async Task AddAsset()
    {
        var tag = tagInput.Value.TagValueOrDefault();
        if (Action.Assets.Any(a => a.Tag?.Value.AreEqualWhenScrubbed(tag) == true))
        {
            Adapter.WarningMessage = LocalizableStrings.BarcodeAlreadyUsed;
            return;
        }

        if (ItemAction?.ValidatesTagOnline == true && !IsOffline())
        {
            var (isValid, message) = await barcodeUnusedValidator.ValidateTagAndSerialNumber(tag);
            if (!isValid)
            {
                Adapter.WarningMessage = message;
                NotifyUser(false);
                return;
            }
        }

        Action.AddAssetToHead(new AssetEntry
        {
            Tag = tagInput.Value.Tag,
            SerialNumber = serialNumberInput.Value.ScrubAsSerialNumber(),
            EnteredAt = tagInput.Value.EnteredAt
        });
        Adapter.WarningMessage = null;
        NotifyUser(true);
        tagInput.Value = null;
        serialNumberInput.Value = null;
        SaveCrashRecovery();
        Update();
    }
}
