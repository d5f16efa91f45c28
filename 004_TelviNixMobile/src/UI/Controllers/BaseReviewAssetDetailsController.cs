/*
 * Drives a screen that reviews a new or edited asset before it is saved. InitializeAsync sets scan
 * acceptance, tries to generate a product code, builds an identifiers sub-controller that is
 * handed Validate as a callback, wires save-and-add-more for non-child actions, and then validates
 * once. Validate chooses the add-new or edit rules, shows any error as the adapter's warning, and
 * turns Continue and save-and-add-more on or off together. On Next, ValidateNextAsync checks that
 * the tag and serial number are unique, and BeforeNext writes a PrimaryAsset onto the action.
 * Save-and-add-more first stores carried-forward action data in AppData under
 * "transferActionRequest".
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseReviewAssetDetailsController<TActionAdapter, TAction, TController> : BaseActionController<TActionAdapter, TAction, TController>
where TActionAdapter : class, IBaseAssetDetailsReviewAdapter
where TAction : BaseAddNewAction
where TController : BaseReviewAssetDetailsController<TActionAdapter, TAction, TController>
{
    private readonly INewAssetValidator _newAssetValidator;
    private readonly ITemporaryTagSpecification _temporaryTagSpecification;
    private readonly IRequireCustomerOwnedTempTagSpecification _requireCustomerOwnedTempTagSpec;
    private readonly RangedTrackNumRuleSpecification _rangedTrackNumRuleSpec;
    private readonly AppData _appData;

    /// <summary>
    /// These two fields stay null until InitializeAsync assigns them, and Validate and
    /// ValidateNextAsync dereference them with "!", so both need initialization to have finished.
    /// </summary>
    private ReviewAssetDetailsConfiguration? _assetDetailsConfiguration;
    private ReviewAssetIdentifiersComponentController? _reviewAssetIdentifiersComponentController;
    /// <summary>
    /// Result of product code generation. When the action collects asset family and this is false,
    /// Validate keeps Continue disabled whatever the other checks return.
    /// </summary>
    private bool _hasValidProductCode;
    
    private readonly CustomAssetInfoTypeRepository _customAssetInfoTypeRepository;
    /// <summary>
    /// Passed to ProductCodeGenerationSubController.GenerateProductCode, which lets each subclass
    /// decide how the generated code is mapped.
    /// </summary>
    protected abstract bool MapToFullProductCode { get; }
    
    protected BaseReviewAssetDetailsController(TActionAdapter adapter) : base(adapter)
    {
        _newAssetValidator = IoC.Resolve<INewAssetValidator>();
        _temporaryTagSpecification = IoC.Resolve<ITemporaryTagSpecification>();
        _requireCustomerOwnedTempTagSpec = IoC.Resolve<IRequireCustomerOwnedTempTagSpecification>();
        _rangedTrackNumRuleSpec = IoC.Resolve<RangedTrackNumRuleSpecification>();
        _appData = IoC.Resolve<AppData>();
        _customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
    }
    
    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
        
        await base.InitializeAsync();
        
        // The product code is generated before the configuration and component are built, so
        // _hasValidProductCode is already known when Validate first runs at the end of this
        // method.
        _hasValidProductCode = await GenerateProductCode();
        
        _assetDetailsConfiguration = Action.GetReviewAssetDetailsConfiguration();

        _reviewAssetIdentifiersComponentController = new ReviewAssetIdentifiersComponentController(Adapter.ReviewAssetIdentifiersComponent, Adapter);
        // The component receives Validate as a callback, together with the same configuration that
        // Validate reads.
        _reviewAssetIdentifiersComponentController.Initialize(Action, Validate, _assetDetailsConfiguration);
        
        InitializeAdditionalProperties();
        
        // Save-and-add-more is only wired when the adapter supports it and the action is not a
        // child action.
        if(Adapter is ISupportSaveAddMoreAdapter saveAddMoreAdapter && !Action.IsChildAction)
            saveAddMoreAdapter.SaveAddMore = SaveAddMore;
        
        // This first validation makes the warning and Continue state match whatever the action
        // already holds.
        Validate();
    }
    
    protected virtual void InitializeAdditionalProperties(){ }
    protected virtual bool AdditionalPropertiesAreValid() => true;

    /// <summary>
    /// Write-only setter that keeps the Continue button and the save-and-add-more button enabled or
    /// disabled together.
    /// </summary>
    private bool CanContinue 
    {
        set
        {
            Adapter.CanContinue = value;
            if(Adapter is ISupportSaveAddMoreAdapter saveAddMoreAdapter)
                saveAddMoreAdapter.EnableSaveAddMore = value;
        }
    }
    
    /// <summary>
    /// Add-new rules apply when the action is add-new, when a temporary tag was scanned and the
    /// configuration requires a new tag, or when a temporary tag is required on the final scan. In
    /// that last case the ranged track number check is skipped.
    /// </summary>
    protected void Validate()
    {
        var tempTagScanned = Action.TemporaryTypeTagScanned != TemporaryTagType.None;
        ValidationResult validationResult;

        var requireTempTagOnFinalScan = Action.RequiresTempTagOnFinalScan;
        if(Action.IsAddNew ||
           (tempTagScanned && _assetDetailsConfiguration!.RequireNewTag) 
           || requireTempTagOnFinalScan)
        {
            validationResult = AllRequiredInformationPresentForAddNew();

            if (validationResult.IsValid && !requireTempTagOnFinalScan)
            {
                // With RequireNewTag the tag comes from the component's current input; otherwise
                // it comes from the action's current tag.
                var tag = _assetDetailsConfiguration!.RequireNewTag ? _reviewAssetIdentifiersComponentController!.CurrentTagInputValue?.Tag : Action.CurrentTag?.Tag;
                if (tag != null)
                {
                    if (!_rangedTrackNumRuleSpec.IsSatisfiedBy(new AssetEntry() { Tag = tag }))
                    {
                        validationResult = ValidationResult.Invalid(_rangedTrackNumRuleSpec.ErrorMessage);
                    }
                }
            }
        }
        else
        {
            validationResult = AllRequiredInformationPresentForEdit();
        }

        // An invalid result built with a null message has no text, so the existing warning is left
        // as it is rather than cleared.
        if (validationResult.ErrorMessage.HasValue())
        {
            Adapter.WarningMessage = validationResult.ErrorMessage;
        }
        else if (validationResult.IsValid && !Action.CollectAssetFamily) //Keep the warning if product code not yet found
        {
            Adapter.WarningMessage = null;
        }
        
        CanContinue = validationResult.IsValid;
        
        // In the asset family flow, a missing product code overrides a valid result, and whatever
        // warning the adapter holds stays on screen.
        if (!Action.CollectAssetFamily) 
            return;
        
        if (!_hasValidProductCode)
        {
            CanContinue = false;
            return;
        }
        
        // Example: the action collects asset family, the product code is valid and the result is
        // Invalid(null). Continue stays disabled and the warning is cleared.
        if (!validationResult.ErrorMessage.HasValue())
            Adapter.WarningMessage = null;
    }
    
    /// <summary>
    /// Checks run in a fixed order and the first failure is returned: subclass properties, then tag
    /// rules, then tag presence, then serial number. With a temp tag ownership requirement the tag
    /// must satisfy the customer-owned spec. Otherwise it must not be a temporary tag and must pass
    /// the new asset validator together with the proposed serial.
    /// </summary>
    public ValidationResult AllRequiredInformationPresentForAddNew()
    {
        // "??" binds tighter than "?:", so a null configuration counts as RequireNewTag false and
        // the action's current tag is used.
        var tag = _assetDetailsConfiguration?.RequireNewTag ?? false ? _reviewAssetIdentifiersComponentController!.CurrentTagInputValue?.Tag : Action.CurrentTag?.Tag;
        var tagValue = tag?.Value;
        var proposedSerialNumber = Action.GetProposedSerialNumber();
        if (!AdditionalPropertiesAreValid())
        {
            return ValidationResult.Invalid(null);
        }
        
        if (tagValue.HasValue())
        {
            if(Action.TempTagOwnershipRequirement.HasValue())
            {
                if(!_requireCustomerOwnedTempTagSpec.IsSatisfiedBy(tagValue))
                    return ValidationResult.Invalid(_requireCustomerOwnedTempTagSpec.ErrorMessage);
                // When the action started with a returns temporary tag and the option is on, the
                // final tag must differ from the start tag. Both tags are scrubbed and compared
                // ignoring case.
                if (Action.GetOption<bool>("RequireTagChangeIfReturnsAtStart") 
                    && Action.GetActionData<TemporaryTagType>(ActionDataType.TemporaryTypeTagScanned) == TemporaryTagType.TemporaryTagsForReturns)
                {
                    var startReturnTemporaryTagValue = Action.GetActionData<string>(ActionDataType.ScannedTemporaryTagValue);
                    if(startReturnTemporaryTagValue.HasValue() && 
                       string.Equals(startReturnTemporaryTagValue.ScrubAsTagNumber(), tagValue.ScrubAsTagNumber(), StringComparison.OrdinalIgnoreCase))
                        return ValidationResult.Invalid(LocalizableStrings.FinalScanMustDifferFromReturnOnlyStart);
                }
            }
            else
            {
                // A value that the temporary tag specification accepts is rejected here, because a
                // temporary tag cannot become the new barcode.
                if (_temporaryTagSpecification.IsSatisfiedBy(new TemporaryTagEntry { TagValue = tagValue }).IsValid)
                    return ValidationResult.Invalid(LocalizableStrings.CannotUseTemporaryTagAsNewBarcode);
                
                var (isValid, errorMessage) = _newAssetValidator.ValidateTagAndSerialNumber(tag!, proposedSerialNumber);
                if (!isValid)
                    return ValidationResult.Invalid(errorMessage);
            }
        }
        
        // A missing tag fails without a message, so Validate leaves the current warning unchanged.
        if (tagValue.DoesNotHaveValue())
            return ValidationResult.Invalid(null);
        
        if (proposedSerialNumber.DoesNotHaveValue())
            return ValidationResult.Invalid(LocalizableStrings.SerialRequiredTitle);
        
        return ValidationResult.Valid();
    }
    
    /// <summary>
    /// Edits only need a proposed serial number and valid subclass properties, and never set a
    /// message.
    /// </summary>
    public ValidationResult AllRequiredInformationPresentForEdit()
    {
        if (!Action.GetProposedSerialNumber().HasValue() || !AdditionalPropertiesAreValid())
        {
            return ValidationResult.Invalid(null);
        }
        
        return ValidationResult.Valid();
    }

    /// <summary>
    /// A new sub-controller is created for each call, and it works on the same adapter and action.
    /// </summary>
    private async Task<bool> GenerateProductCode()
    {
        var productCodeGenerationSubController = new ProductCodeGenerationSubController(Adapter, Action);
        return await productCodeGenerationSubController.GenerateProductCode(MapToFullProductCode);
    }
    
    /// <summary>
    /// Tag uniqueness is checked against the action's current tag, and serial and key field
    /// uniqueness only when the configuration requires serial input. Returning false stops
    /// navigation.
    /// </summary>
    protected override async Task<bool> ValidateNextAsync()
    {
        var tempTagScanned = Action.TemporaryTypeTagScanned != TemporaryTagType.None;
        var tag = Action.CurrentTag.TagValueOrDefault();
        if (Action.IsAddNew || (tempTagScanned && _assetDetailsConfiguration!.RequireNewTag))
        {
            if (!await Action.ValidateTagDoesNotExist<TActionAdapter>(this, tag))
                return false;
        }
            
        if (_assetDetailsConfiguration!.IsSerialNumberInputRequired 
            && !await Action.ProposedSerialNumberAndKeyFieldsAreUnique<TActionAdapter>(this))
                return false;
        
        return true;
    }
    
    /// <summary>
    /// The serial number is scrubbed before SaveAssetToAction reads it, so the stored PrimaryAsset
    /// carries the scrubbed value.
    /// </summary>
    protected override void BeforeNext()
    {
        Action.CurrentSerialNumber = Action.CurrentSerialNumber.ScrubAsSerialNumber();
        SaveAssetToAction();
        SaveCrashRecovery(null);
    }

    private void SaveAssetToAction()
    {
        var assetId = Action.SelectedAsset?.TId;
        // With no temporary tag scanned and none required on the final scan, a selected asset that
        // has a tag gives a scrubbed tag marked Scanned. Without one, the tag stored as CurrentTag
        // action data is used. In all other cases the action's CurrentTag tag is used.
        var tag = Action.TemporaryTypeTagScanned == TemporaryTagType.None && !Action.RequiresTempTagOnFinalScan ? Action.SelectedAsset?.Tag != null && Action.SelectedAsset.Tag.HasValue() ? new Tag { EntryMethod = EntryMethod.Scanned, Value = Action.SelectedAsset.Tag.ScrubAsTagNumber() } : Action.GetActionData<ScannedItem>(ActionDataType.CurrentTag)?.Tag : Action.CurrentTag?.Tag;
        // An empty current serial falls back to the selected asset's serial number.
        var serialNumber = Action.CurrentSerialNumber.HasValue() ? Action.CurrentSerialNumber : Action.SelectedAsset?.SerialNumber;
        
        Action.PrimaryAsset = new AssetEntry
        {
            AssetId = assetId, Tag = tag, ProductCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode), SerialNumber = serialNumber, EnteredAt = DateTime.UtcNow, IsShip = true
        };
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        // Hardware scans go to the identifiers component, so they need InitializeAsync to have
        // created it.
        await _reviewAssetIdentifiersComponentController!.HardwareScanReceived(value, tagType);
    }
    
    private async Task SaveAddMore()
    {
        // Both buttons are disabled first, so they cannot be pressed again while the transfer data
        // is built and Next runs.
        CanContinue = false;
        SetDataForActionTransfer();
        await Next();
    }

    private void SetDataForActionTransfer()
    {
        Action.PreferImmediateSync = true;

        // Custom asset info is null unless the action is an AddNewAction. Only entries whose type
        // is found and marked IsCopiedForwardOnNextAsset are copied, so unknown type ids are
        // dropped.
        var actionDataToTransfer = new TransferActionRequest
        {
            ActionId = Action.ActionId,
            Ownership = Action.GetActionData<Ownership>(ActionDataType.Ownership),
            AssetFamily = Action.GetActionData<AssetFamily>(ActionDataType.AssetFamily),
            ProductCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode),
            AdditionalCustomAssetInfo = (Action as AddNewAction)?.AdditionalCustomAssetInfoFields
                .Where(kvp => _customAssetInfoTypeRepository.Get(kvp.Key)?.IsCopiedForwardOnNextAsset ?? false).ToDictionary(),
            DynamicFormFields = Action.State.DynamicFormFields
                .NullOr(f => f.Where(dff => _customAssetInfoTypeRepository.Get(dff.Value.CustomAssetInfoTypeId)?.IsCopiedForwardOnNextAsset ?? false).ToDictionary())
        };
        
        // Whatever reads this data back must use the same key string.
        _appData.Set("transferActionRequest", actionDataToTransfer);
    }
}
