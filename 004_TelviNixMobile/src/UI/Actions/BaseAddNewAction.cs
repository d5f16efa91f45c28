using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Specifications;

namespace TelviNix.Mobile.UI.Actions;

public abstract class BaseAddNewAction : KeyFieldAction, IAddNewAction
{
    public const string RequireTempTagOnFinalScanOption = "RequireTempTagOnFinalScan";

    private readonly IConfigRepository configRepository;
    private readonly DeviceConfig deviceConfig;
    private readonly IValidCustomAssetInfoValuesSpecification validCustomAssetInfoValuesSpecification;

    protected BaseAddNewAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        validCustomAssetInfoValuesSpecification = IoC.Resolve<IValidCustomAssetInfoValuesSpecification>();
        configRepository = IoC.Resolve<IConfigRepository>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    /// <summary>
    /// C# binds &amp;&amp; tighter than ||, so a scanned temporary tag always forces key-field
    /// entry, even when possible assets exist or the key fields are complete.
    /// </summary>
    public override bool IsKeyFieldEntryNeeded => ActionSubTypeUsesKeyField && PossibleAssets.None() &&
                                                  MissingValidSerialNumberOrKeyFields || IsTemporaryTagScanned;

    private bool IsTemporaryTagScanned => TemporaryTypeTagScanned != TemporaryTagType.None;

    private bool MissingValidSerialNumberOrKeyFields
    {
        get
        {
            // Any key field id listed in AddNewKeyFields but not yet entered counts as missing;
            // e.g. config "3,7" with only key 3 entered leaves 7 and forces entry.
            var requiredKeyFields = deviceConfig.AddNewKeyFields.ToIntegerList().Except(KeyFields.Select(kvp => kvp.Key));

            // The custom-info specification is checked only once every required field and the
            // serial number are present.
            if (requiredKeyFields.Any() || CurrentSerialNumber.DoesNotHaveValue())
                return true;

            var isValid = validCustomAssetInfoValuesSpecification.IsSatisfiedBy(KeyFields);

            return !isValid;
        }
    }

    /// <summary>
    /// No selected asset means the action creates a new asset; a selected one means it edits that
    /// asset.
    /// </summary>
    public bool IsAddNew => SelectedAsset == null;

    public bool IsEdit => !IsAddNew;

    /// <summary>
    /// The option is treated as on whenever it holds any value, and that same string is exposed as
    /// the ownership requirement.
    /// </summary>
    public bool RequiresTempTagOnFinalScan => this.GetOption<string>(RequireTempTagOnFinalScanOption).HasValue();

    public string TempTagOwnershipRequirement => this.GetOption<string>(RequireTempTagOnFinalScanOption);

    public override void BeforeSave()
    {
        base.BeforeSave();

        // fixes issue when user selects a an item that was scanned with a tag.
        // if we dont do this when the item selected is not the one that was scanned,
        // it may keep the tag scanned and associate it with the wrong item it seems, and cause an api error
        if (PrimaryAsset != null)
            AddAsset(PrimaryAsset);

        // A tag still in CurrentTag at save time overrides any earlier temporary-tag scan and is
        // recorded as customer-owned.
        if (RequiresTempTagOnFinalScan && CurrentTag.TagValueOrDefault().HasValue())
        {
            var scrubbedTempTag = CurrentTag.TagValueOrDefault().ScrubAsTagNumber();

            // The temporary tag form field carries the value; both branches write it in the
            // same shape so it is sent the same way either way.
            State.DynamicFormFields[FormFieldIds.TemporaryTag] = new DynamicFormFieldValue
            {
                Value = scrubbedTempTag,
                HasBeenSet = true,
                FieldName = "Scanned Temporary Tag",
                FormControlType = DynamicFormControlType.TextBox
            };
            TemporaryTypeTagScanned = TemporaryTagType.TemporaryTagsForCustomerOwned;
            ScannedTemporaryTagValue = scrubbedTempTag;
        }
        else if (IsTemporaryTagScanned && ScannedTemporaryTagValue.HasValue())
        {
            State.DynamicFormFields[FormFieldIds.TemporaryTag] = new DynamicFormFieldValue
            {
                Value = ScannedTemporaryTagValue,
                HasBeenSet = true,
                FieldName = "Scanned Temporary Tag",
                FormControlType = DynamicFormControlType.TextBox
            };
        }
    }

    public AssetEntry PrimaryAsset
    {
        get => GetActionData<AssetEntry>(ActionDataType.PrimaryAsset);
        set => SetActionData(ActionDataType.PrimaryAsset, value);
    }

    public AssetSearchResult SelectedOldAssetForMerge
    {
        get => GetActionData<AssetSearchResult>(ActionDataType.SelectedOldAssetForMerge);
        // Clearing the merge choice restores details from the selected asset; setting it copies
        // the old record's details, use state and never-filled flag onto the selected asset.
        set
        {
            SetActionData(ActionDataType.SelectedOldAssetForMerge, value);

            if (value == null)
            {
                SetSelectedAssetActionDetails(SelectedAsset);
            }
            else
            {
                SetSelectedAssetActionDetails(value);
                if (SelectedAsset != null)
                {
                    SelectedAsset.UseStateId = value.UseStateId;
                    SelectedAsset.HasNeverBeenFilled = value.HasNeverBeenFilled;
                    MergeCustomAssetInfoToSelectedAsset(value);
                }
            }
        }
    }

    /// <summary>
    /// Copies custom info from the old record without overwriting anything already filled on the
    /// selected asset. Blank old values are skipped, missing types are added as clones, and a type
    /// that exists but is blank takes value, unit and option.
    /// </summary>
    private void MergeCustomAssetInfoToSelectedAsset(AssetSearchResult oldAsset)
    {
        if (oldAsset?.CustomAssetInfoProperties == null || SelectedAsset == null)
            return;

        SelectedAsset.CustomAssetInfoProperties ??= new List<CustomAssetInfo>();

        foreach (var cai in oldAsset.CustomAssetInfoProperties)
        {
            if (cai.Value.DoesNotHaveValue())
                continue;

            // Only the first entry per TypeId is matched, so a duplicate TypeId on the selected
            // asset is never filled.
            var matchOnNewAsset = SelectedAsset.CustomAssetInfoProperties.FirstOrDefault(c => c.TypeId == cai.TypeId);

            if (matchOnNewAsset == null)
            {
                SelectedAsset.CustomAssetInfoProperties.Add(cai.Clone());
                continue;
            }

            if (matchOnNewAsset.Value.DoesNotHaveValue())
            {
                matchOnNewAsset.Value = cai.Value;
                matchOnNewAsset.UnitOfMeasureId = cai.UnitOfMeasureId;
                matchOnNewAsset.OptionId = cai.OptionId;
            }
        }
    }

    public string ScannedTemporaryTagValue
    {
        get => GetActionData<string>(ActionDataType.ScannedTemporaryTagValue);
        set => SetActionData(ActionDataType.ScannedTemporaryTagValue, value);
    }

    public bool HasDuplicateTempTagError
    {
        get => GetActionData<bool>(ActionDataType.HasDuplicateTempTagError);
        set => SetActionData(ActionDataType.HasDuplicateTempTagError, value);
    }

    /// <summary>
    /// With a temporary tag, the asset choice is shown when candidates exist or the tag hit a
    /// duplicate, so the duplicate can be settled by choosing.
    /// </summary>
    public override bool IsAssetChoiceNeeded => IsTemporaryTagScanned ? PossibleAssets?.Any() == true || HasDuplicateTempTagError : base.IsAssetChoiceNeeded;
    public override string ChooseAssetInstruction =>
        (AllowPartialMatches && EntryType == AssetEntryType.SerialNumber && NoExactMatchFoundForLookupCriteria() ?
            LocalizableStrings.AddNewChooseAssetInstruction : LocalizableStrings.EditAssetChooseAssetInstruction);

    /// <summary>
    /// Asset family is collected only when the device generates empty product codes from it. An
    /// edited asset with no product code always needs it; otherwise the rules depend on the
    /// never-filled setting, then on temporary tags, then on add-new.
    /// </summary>
    public virtual bool CollectAssetFamily
    {
        get
        {
            if (!deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
                return false;

            // edit action collection if asset do not have product code
            if (IsEdit && SelectedAsset.ProductCodeId <= 0)
                return true;

            // logic for asset family differs for edit action when user has opeion to add new asset for already scanned container
            if (deviceConfig.AllowSettingAssetFamilyOnEditWhenAssetHasNeverBeenFilled)
            {
                if (IsEdit)
                {
                    // if user is not allowed to change state... for example: # the asset is rejected #the user does not have mobile role assigned#the asset is not in authorized reporting location or #the asset is not in mobile default/payment received state., skip asset family in edit action
                    if (!SelectedAsset.HasNeverBeenFilled)
                        return false;

                    // Edits of never-filled assets collect asset family only in the Default,
                    // RejectedMobile or PaymentReceived use states; any other state skips it.
                    if (SelectedAsset.HasNeverBeenFilled && SelectedAsset.UseStateId != (int)PredefinedUseStates.Default &&
                        SelectedAsset.UseStateId != (int)PredefinedUseStates.RejectedMobile && SelectedAsset.UseStateId != (int)PredefinedUseStates.PaymentReceived)
                        return false;
                }
                return true;
            }


            //for temporary tags, don't use asset family unless you are adding a brand new asset, not editing.
            if (IsTemporaryTagScanned)
                return SelectedOldAssetForMerge == null;

            return IsAddNew;
        }
    }

    /// <summary>
    /// Tag input is required whenever a new tag must be captured, or an added asset has no tag yet.
    /// For added assets the temporary tag is not shown, since it is to be replaced.
    /// </summary>
    public ReviewAssetDetailsConfiguration GetReviewAssetDetailsConfiguration() =>
        new()
        {
            IsSerialNumberInputRequired = IsEdit && ExistingAssetHasNoSerialNumberOrUserHasEditPermission,
            IsTagInputRequired = IsTemporaryTagScanned || RequiresTempTagOnFinalScan || (IsAddNew && CurrentTag.TagValueOrDefault().DoesNotHaveValue()),
            SerialNumberDisplayValue =
                IsAddNew ? CurrentSerialNumber.ScrubAsSerialNumber() : SelectedAsset.SerialNumber,
            TagDisplayValue = IsAddNew ? (IsTemporaryTagScanned ? null : CurrentTag.TagValueOrDefault().ScrubAsTagNumber()) : SelectedAsset.Tag,
            RequireNewTag = IsTemporaryTagScanned || RequiresTempTagOnFinalScan
        };

    private bool ExistingAssetHasNoSerialNumberOrUserHasEditPermission =>
        SelectedAsset.SerialNumber.DoesNotHaveValue() || UserHasPermissionToEditSerialNumbers();

    private bool UserHasPermissionToEditSerialNumbers()
    {
        if (deviceConfig.RestrictKeyFieldEditsToMobileRoleIds.DoesNotHaveValue())
            return true;
        var roleIds = deviceConfig.RestrictKeyFieldEditsToMobileRoleIds.ToSafeIntegerList(',');
        // A setting that holds text but parses to no ids restricts nobody, the same as an empty
        // setting.
        if (!roleIds.Any()) // if not csv of ints, then either some spaces or some nondigits in csv, default to not restricting
            return true;
        var userDetails = configRepository.GetUserDetails();
        var permittedUserRoles = roleIds.Intersect(userDetails.MobileRoleIds);
        return permittedUserRoles.Any(); // User has intersecting roles
    }
}
