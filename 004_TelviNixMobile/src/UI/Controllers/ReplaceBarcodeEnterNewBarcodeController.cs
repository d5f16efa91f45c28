/*
 * Runs the screen where the user enters a replacement barcode for one asset. Initialization builds
 * a single AssetEntry from either the selected asset or the action's current tag and serial number
 * data, shows the old values, and hands that asset to the action. A new tag can be typed, picked
 * from the modal scan view, or read by a hardware scan. Every route ends by setting newTagInput,
 * whose callback stores the tag on the action, revalidates and saves crash recovery. Whether the
 * new tag must equal the old one comes from asset family custom info and is cached after the first
 * lookup.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers;

public class ReplaceBarcodeEnterNewBarcodeController : BaseActionController<IReplaceBarcodeEnterNewBarcodeAdapter, ReplaceBarcodeAction, ReplaceBarcodeEnterNewBarcodeController>
{
  private readonly ProductCodeRepository productCodeRepository;
  private readonly IAssetFamilyRepository assetFamilyRepository;
  private readonly IBarcodeUnusedValidator barcodeUnusedValidator;
  private readonly ICustomInfoRepository customInfoRepository;
  private readonly INavigationProvider navigationProvider;
  private readonly IPreferencesManager preferencesManager;
  private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpec;
  private readonly IValidTemporaryTagForActionSpecification validTemporaryTagForActionSpec;
  private Input<ScannedItem> newTagInput;
  /// <summary>
  /// Set only when an old tag was found during initialization, so it stays null for assets without
  /// a tag.
  /// </summary>
  private string oldTag;
  private AssetEntry asset;
  /// <summary>
  /// Null means not yet computed; once set, IsSameBarcodeRequired reuses it for the controller's
  /// lifetime.
  /// </summary>
  private bool? isSameBarcodeRequired;

  public ReplaceBarcodeEnterNewBarcodeController(IReplaceBarcodeEnterNewBarcodeAdapter adapter) : base(adapter)
  {
    navigationProvider = IoC.Resolve<INavigationProvider>();
    preferencesManager = IoC.Resolve<IPreferencesManager>();

    rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
    validTemporaryTagForActionSpec = IoC.Resolve<IValidTemporaryTagForActionSpecification>();
    productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    assetFamilyRepository = IoC.Resolve<IAssetFamilyRepository>();
    barcodeUnusedValidator = IoC.Resolve<IBarcodeUnusedValidator>();
    customInfoRepository = IoC.Resolve<ICustomInfoRepository>();
  }

  protected override async Task InitializeAsync()
  {
    Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
    Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

    await base.InitializeAsync();

    // Every way of entering a tag assigns this input's Value, so all of them share this
    // write-validate-save sequence.
    newTagInput = new Input<ScannedItem>(Action.NewTag, async value =>
    {
      Action.NewTag = value;
      await Validate();
      SaveCrashRecovery();
    });

    // The tap-to-scan placeholder appears only when the user does not prefer the hardware scanner
    // and the action data holds no current tag.
    if (!preferencesManager.PrefersHardwareScanner && Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag).TagValueOrDefault().DoesNotHaveValue())
    {
      Adapter.NewTagPlaceholder = LocalizableStrings.PlaceholderTapToScan;
    }

    // Starts with an empty Tag so that asset.Tag.Value below is safe to read when no old tag
    // exists.
    asset = new AssetEntry
    {
      Tag = new Tag(),
      EnteredAt = DateTime.UtcNow
    };

    ScannedItem scannedItem;
    string serialNumber;
    if (Action.SelectedAsset != null)
    {
      // The selected asset's tag string is wrapped as a scanned entry, or null when the asset has
      // no tag.
      scannedItem = Action.SelectedAsset.Tag.HasValue() ? new ScannedItem
      {
        Tag = new Tag
        {
          EntryMethod = EntryMethod.Scanned,
          Value = Action.SelectedAsset.Tag
        },
        EnteredAt = asset.EnteredAt
      } : null;

      serialNumber = Action.SelectedAsset.SerialNumber;

      if (Action.IsKeyFieldEntryNeeded)
      {
        var keyFields = Action.GetKeyFieldLabelsAndDisplayValues();
        Adapter.KeyFields = keyFields;
      }
    }
    else
    {
      scannedItem = Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag);
      serialNumber = Action.GetActionData<string>(ActionDataType.CurrentSerialNumber);
    }

    // The "no tag" and "no serial" texts are shown only for a selected asset; on the action-data
    // path, missing values leave the adapter fields untouched.
    if (scannedItem != null)
    {
      asset.Tag = scannedItem.Tag;
      asset.EnteredAt = scannedItem.EnteredAt;
      oldTag = scannedItem.TagValueOrDefault();
      Adapter.OldTag = oldTag;
    }
    else if (Action.SelectedAsset != null)
    {
      Adapter.OldTag = LocalizableStrings.NoTag;
    }

    if (serialNumber.HasValue())
    {
      asset.SerialNumber = serialNumber;
      Adapter.SerialNumber = serialNumber;
    }
    else if (Action.SelectedAsset != null)
    {
      Adapter.SerialNumber = LocalizableStrings.NoSerialNum;
    }

    Action.SetAssets([asset]);

    Adapter.NewTag = newTagInput;
    Adapter.ScanTag = ScanTag;
    Action.OldTag = asset.Tag.Value;

    await Validate();
  }

  /// <summary>
  ///   Validates the current input and displays any warning messages that result to the user.
  /// </summary>
  /// <returns>A boolean that indicates whether the current input is valid.</returns>
  private async Task<bool> Validate()
  {
    // An empty tag returns true with no warning, yet CanContinue becomes false, so the user simply
    // cannot move on yet.
    var newTag = newTagInput?.Value?.TagValueOrDefault();
    if (!newTag.HasValue())
    {
      Adapter.CanContinue = newTag.HasValue();
      return true;
    }

    // The new tag is checked as a temporary tag with only TemporaryTagType.None allowed.
    if (validTemporaryTagForActionSpec.IsSatisfiedBy(new TemporaryTagEntry {TagValue = newTag, AllowedTypes = [TemporaryTagType.None]}).IsInvalid)
    {
      Adapter.WarningMessage = validTemporaryTagForActionSpec.ErrorMessage;
      Adapter.CanContinue = false;

      return false;
    }

    //Skip validation if the new tag must match the old tag
    var mustMatchOldTag = IsSameBarcodeRequired(); 
    // Case-insensitive under the current culture, so "abc1" and "ABC1" count as the same tag.
    if (!mustMatchOldTag && oldTag.HasValue() && newTag.HasValue() && oldTag.Equals(newTag, StringComparison.CurrentCultureIgnoreCase))
    {
      Adapter.WarningMessage = LocalizableStrings.NewTagMayNotBeTheSame;
      Adapter.CanContinue = false;

      return false;
    }

    // string.Equals tolerates a null oldTag, so when no old tag exists any non-empty new tag fails
    // this check.
    if (mustMatchOldTag && !string.Equals(oldTag, newTag, StringComparison.CurrentCultureIgnoreCase))
    {
      Adapter.WarningMessage = LocalizableStrings.NewTagMustBeTheSame;
      Adapter.CanContinue = false;

      return false;
    }

    // For online actions, validate that the barcode is not already in use in the database before letting them move on.
    if (!mustMatchOldTag && Action.IsActionOnline)
    {
      // The server lookup is skipped when the tag must match, because the old tag is already in
      // use by this asset.
      var (valid, message) = await barcodeUnusedValidator.ValidateTagAndSerialNumber(newTag);
      if (!valid)
      {
        Adapter.WarningMessage = message;
        Adapter.CanContinue = false;

        return false;
      }
    }

    if (!rangedTrackNumRuleSpec.IsSatisfiedBy(new AssetEntry {Tag = newTagInput?.Value?.Tag}))
    {
      Adapter.WarningMessage = rangedTrackNumRuleSpec.ErrorMessage;
      return false;
    }

    Adapter.WarningMessage = null;
    Adapter.CanContinue = true;
    return true;
  }

  /// <summary>
  /// Returns false when there is no selected asset, no product code, or no asset families. It
  /// returns true if any family has a "require same barcode" custom info entry whose BooleanValue
  /// is true; a null BooleanValue counts as false.
  /// </summary>
  private bool IsSameBarcodeRequired()
  {
    if (isSameBarcodeRequired.HasValue)
    {
      return isSameBarcodeRequired.Value;
    }

    var selectedAsset = Action.SelectedAsset;
    if (selectedAsset == null)
    {
      isSameBarcodeRequired = false;
      return isSameBarcodeRequired.Value;
    }

    var productCode = productCodeRepository.Get(selectedAsset.ProductCodeId);
    if (productCode == null)
    {
      isSameBarcodeRequired = false;
      return isSameBarcodeRequired.Value;
    }

    var assetFamilies = assetFamilyRepository.GetByProductCode(productCode);
    if (assetFamilies == null || assetFamilies.None())
    {
      isSameBarcodeRequired = false;
      return isSameBarcodeRequired.Value;
    }
    
    foreach (var assetFamily in assetFamilies)
    {
      // Overwritten for each family, but the loop returns at the first true, so a later family
      // cannot reset it.
      isSameBarcodeRequired = customInfoRepository.GetByItemIdAndTypeId(assetFamily.Id, CustomInfo.KnownTypes.RequireSameBarcodeOnChangeBarcodeActions)
        .Any(ci => ci.BooleanValue ?? false);
      if (isSameBarcodeRequired ?? false)
      {
        return isSameBarcodeRequired.Value;
      }
    }

    isSameBarcodeRequired = false;
    return isSameBarcodeRequired.Value;
  }

  /// <summary>
  /// Validate reports an empty tag as valid, so emptiness is rejected again here before the online
  /// existence check runs through the action.
  /// </summary>
  protected override async Task<bool> ValidateNextAsync()
  {
    if (!await Validate())
    {
      return false;
    }

    var newTag = newTagInput?.Value?.TagValueOrDefault();
    if (!newTag.HasValue())
    {
      return false;
    }

    //validate barcode isn't already in use before allowing them to move on
    if (Action.IsActionOnline && !await Action.ValidateTagDoesNotExist(this, newTag))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Only the first item from the scan view is used. Assigning it to newTagInput triggers the same
  /// validation as typed input.
  /// </summary>
  private async Task ScanTag()
  {
    var scanOptions = new ScanItemsOptions {Title = LocalizableStrings.ViewTitleScanTag, ItemType = ScanItemType.Tag};

    var items = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, scanOptions);
    if (items.HasItems())
    {
      // AssetEntry passed to validation package should only contain asset Tag info.
      var newTagValue = items[0];
      if (newTagValue.TagValueOrDefault().HasValue())
      {
        if (!rangedTrackNumRuleSpec.IsSatisfiedBy(new AssetEntry { Tag = newTagValue.Tag }))
        {
          Adapter.WarningMessage = rangedTrackNumRuleSpec.ErrorMessage;
          NotifyUser(false);
          return;
        }

        // Uses Tag.Equals on the whole tag rather than the case-insensitive string comparison in
        // Validate; an unchanged tag is still accepted when the same barcode is required.
        if (TagsAreDifferent(newTagValue) || IsSameBarcodeRequired())
        {
          newTagInput.Value = newTagValue;
        }
        else
        {
          Adapter.WarningMessage = LocalizableStrings.NewTagMayNotBeTheSame;
        }
      }
    }
  }

  /// <summary>
  /// The scan is rejected with a toast and negative feedback if it has no value, fails the tag
  /// specification, or breaks the ranged rule. The toast falls back to a generic invalid-tag
  /// message when the specification supplies none.
  /// </summary>
  protected override async Task HardwareScanReceived(string value, TagType tagType)
  {
    var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.Tag);
    var scannedItem = ScannedItem.FromHardwareScan(value);
    if (scannedItem.TagValueOrDefault().DoesNotHaveValue() || !specification.IsSatisfiedBy(scannedItem))
    {
      Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidAssetTagErrorMessage);
      NotifyUser(false);
      return;
    }

    if (!rangedTrackNumRuleSpec.IsSatisfiedBy(new AssetEntry { Tag = scannedItem.Tag }))
    {
      Adapter.ShowToast(rangedTrackNumRuleSpec.ErrorMessage);
      NotifyUser(false);
      return;
    }

    // A scan equal to the old tag is accepted only when the same barcode is required; otherwise it
    // is refused with a toast.
    if (TagsAreDifferent(scannedItem) || IsSameBarcodeRequired())
    {
      newTagInput.Value = scannedItem;
      NotifyUser(true);
    }
    else
    {
      Adapter.ShowToast(LocalizableStrings.NewTagMayNotBeTheSame);
      NotifyUser(false);
    }

    await Task.FromResult(true);
  }

  /// <summary>
  /// True when the asset had no old tag value, so any scan then counts as different.
  /// </summary>
  private bool TagsAreDifferent(ScannedItem scanned)
  {
    return asset.TagValueOrDefault().DoesNotHaveValue() || !asset.Tag.Equals(scanned.Tag);
  }
}
