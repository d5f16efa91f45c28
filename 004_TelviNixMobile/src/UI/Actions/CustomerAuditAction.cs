using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.CustomerAudit;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Mapping;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Counts the assets found at a customer (or some of its departments) against what the server
/// expects there. The expected assets are fetched when the customers are chosen and checked for
/// staleness before the audit is signed.
/// </summary>
public class CustomerAuditAction : EnterAssetsAction, IAuditAction, ICollectSignatureAction, IPrintableAction, IActionWithReceipt, IActionSupportsThermalPrinting
{
    private const string PrimaryHolderSelectionStateKey = "CustomerAuditAction_PrimaryHolderSelection";
    private const string SecondaryHolderSelectionsStateKey = "CustomerAuditAction_SecondaryHolderSelections";
    private const string CustomerAuditStatusInfoStateKey = "CustomerAuditAction_CustomerAuditStatusInfo";
    private const string LatestAuditRecordIdsStateKey = "CustomerAuditAction_LatestAuditRecordIds";
    private const string ShouldReinitializeParentHolderSearchSelectionStateKey = "CustomerAuditAction_ShouldReinitializeParentHolderSearchSelection";
    private const string SignersNameStateKey = "CustomerAuditAction_SignersName";
    private const string SignatureDataStateKey = "CustomerAuditAction_SignatureData";
    private const string ReceiptEmailStateKey = "CustomerAuditAction_ReceiptEmail";
    private const string PrintedDateStateKey = "CustomerAuditAction_PrintedDate";

    private readonly ICustomersService customersService;
    private readonly DeviceConfig deviceConfig;

    public CustomerAuditAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        customersService = IoC.Resolve<ICustomersService>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        InitializeIfNotSet(SecondaryHolderSelectionsStateKey, new List<Holder>());
    }

    #region Customers

    /// <summary>
    /// The customer chosen first: a customer, or a department of one.
    /// </summary>
    public Holder PrimaryHolderSelection
    {
        get => GetActionData<Holder>(PrimaryHolderSelectionStateKey);
        set => SetActionData(PrimaryHolderSelectionStateKey, value);
    }

    /// <summary>
    /// The departments of the parent customer that are audited.
    /// </summary>
    public List<Holder> SecondaryHolderSelections
    {
        get => GetActionData<List<Holder>>(SecondaryHolderSelectionsStateKey);
        set => SetActionData(SecondaryHolderSelectionsStateKey, value ?? new List<Holder>());
    }

    public List<Holder> AuditHolders
    {
        get => SecondaryHolderSelections;
        set => SecondaryHolderSelections = value;
    }

    public CustomerAuditHolderSelections HolderSelections => new(PrimaryHolderSelection, SecondaryHolderSelections);

    public Holder ParentHolder => HolderSelections.ParentHolder;

    public Holder Holder => PrimaryHolderSelection;

    public bool IsAuditingASingleDepartment => AuditHolders.HasSingleItem() && !HolderSelections.IncludeAllDepartments;

    /// <summary>
    /// Set when the choice of customer went back to the stored one, so its search list must show it again.
    /// </summary>
    public bool ShouldReinitializeParentHolderSearchSelection
    {
        get => GetActionData<bool>(ShouldReinitializeParentHolderSearchSelectionStateKey);
        set => SetActionData(ShouldReinitializeParentHolderSearchSelectionStateKey, value);
    }

    /// <summary>
    /// The selections go back to the ones the stored audit data was fetched for.
    /// </summary>
    public void RestoreHolderSelectionsFromServerAuditData()
    {
        var serverSelections = CustomerAuditStatusInfo?.HolderSelections;
        if (serverSelections == null)
        {
            return;
        }

        PrimaryHolderSelection = serverSelections.PrimaryHolder;
        SecondaryHolderSelections = serverSelections.SecondaryHolders?.ToList() ?? new List<Holder>();
    }

    #endregion

    #region Audit data from the server

    public CustomerAuditStatusInfo CustomerAuditStatusInfo
    {
        get => GetActionData<CustomerAuditStatusInfo>(CustomerAuditStatusInfoStateKey);
        private set => SetActionData(CustomerAuditStatusInfoStateKey, value);
    }

    public IAuditStatusInfo AuditStatusInfo => CustomerAuditStatusInfo;

    /// <summary>
    /// The audit records the server reported last; they differ from the stored data's when other
    /// audits were recorded since.
    /// </summary>
    private List<int> LatestAuditRecordIds
    {
        get => GetActionData<List<int>>(LatestAuditRecordIdsStateKey);
        set => SetActionData(LatestAuditRecordIdsStateKey, value);
    }

    /// <summary>
    /// Set when the last check for newer audit data timed out.
    /// </summary>
    public bool AuditStatusTimedOut { get; private set; }

    public bool ServerDataMatchesSelection(int primaryHolderId)
    {
        return CustomerAuditStatusInfo?.HolderSelections?.PrimaryHolderId == primaryHolderId;
    }

    public bool AuditDataFromServerMatchesSelections(Holder parentHolder, List<Holder> auditHolders)
    {
        return parentHolder != null && (CustomerAuditStatusInfo?.HolderSelections?.Match(parentHolder, auditHolders) ?? false);
    }

    /// <summary>
    /// True when no newer audit was reported than the ones the stored data includes.
    /// </summary>
    public bool AuditStatusInfoIsCurrent()
    {
        var latest = LatestAuditRecordIds;
        var stored = CustomerAuditStatusInfo?.AuditRecordIds ?? [];
        return latest == null || latest.OrderBy(id => id).SequenceEqual(stored.OrderBy(id => id));
    }

    /// <summary>
    /// Fetches what the server expects at the chosen customers; false (after telling the user)
    /// when it could not be fetched.
    /// </summary>
    public async Task<bool> TryRetrieveInitialAuditInfo(IAdapter adapter)
    {
        return await UpdateAuditStatusInfo(adapter);
    }

    public async Task<bool> UpdateAuditStatusInfo(IAdapter adapter)
    {
        var response = await adapter.ShowProgressIndicatorFor(() => customersService.GetAuditStatusFor(HolderSelections));
        if (response.IsInvalid)
        {
            await adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.CannotStartAudit);
            return false;
        }

        CustomerAuditStatusInfo = response.Data;
        LatestAuditRecordIds = response.Data.AuditRecordIds;
        return true;
    }

    /// <summary>
    /// Asks the server which audits exist for the customers now and fetches the audit data again
    /// when it changed. False when the check timed out (see AuditStatusTimedOut) or failed.
    /// </summary>
    public async Task<bool> RefreshAuditStatusMetaData(IAdapter adapter)
    {
        AuditStatusTimedOut = false;
        var selections = HolderSelections;

        CustomerAuditMetadata metadata;
        try
        {
            metadata = await adapter.ShowProgressIndicatorFor(() => selections.IncludeAllDepartments
                ? customersService.GetCustomerAuditMetaDataForAllDepartments(selections)
                : customersService.GetCustomerAuditMetaDataForSelections(selections));
        }
        catch (Exception e)
        {
            IoC.Resolve<IEventTracker>().TrackException(e);
            await adapter.ShowErrorMessageAsync(LocalizableStrings.ServerErrorMessage);
            return false;
        }

        if (metadata == null)
        {
            AuditStatusTimedOut = true;
            return false;
        }

        LatestAuditRecordIds = metadata.AuditRecordIds ?? [];
        return AuditStatusInfoIsCurrent() || await UpdateAuditStatusInfo(adapter);
    }

    public bool IsProductCodeInvalidForAudit(int productCodeId)
    {
        return AuditStatusInfo?.IsProductCodeInvalidForAudit(productCodeId) ?? false;
    }

    /// <summary>
    /// Expected and entered assets by product code, by product code name.
    /// </summary>
    public IEnumerable<AuditLineItem> GetOrderedLineItems()
    {
        return AuditLineItemMapper.MapAll(this).OrderBy(li => li.ProductCode?.Name).ToList();
    }

    /// <summary>
    /// The rows of one product code: its server assets (a not-scanned entry carries its expected
    /// quantity) matched against the assets entered on this action.
    /// </summary>
    public IEnumerable<ICustomerAuditLineItemAsset> GetLineItemAssetsFor(int productCodeId)
    {
        var serverAssets = (CustomerAuditStatusInfo?.AllAuditAssets ?? [])
            .Where(a => a.ProductCode?.Id == productCodeId)
            .Select(a => new CustomerAuditAssetInfo
            {
                AssetId = a.AssetId,
                TrackNum = a.TrackNum,
                CrossRef = a.CrossRef,
                ProductCode = a.ProductCode,
                IsExpected = a.IsExpected,
                IsFound = a.IsFound,
                HasInvalidProductCode = a.HasInvalidProductCode,
                Quantity = a.ExpectedQuantity
            });

        return new CustomerAuditLineItemAssetMapper(serverAssets, Assets.Where(ae => ae.ProductCode?.Id == productCodeId)).MapAll();
    }

    #endregion

    #region Not scanned assets

    public bool IsNotScannedEntryAllowedOnAction => deviceConfig.MaxNSUserCanEnterAtATime > 0;

    public bool IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(ProductCode productCode)
    {
        return new IsNotFullyTrackedProductCodeSpecification().IsSatisfiedBy(productCode, WorkingLocationId).IsInvalid;
    }

    public bool IsNotScannedEntryAllowedForProductCodeOnAction(ProductCode productCode)
    {
        return IsNotScannedEntryAllowedOnAction && !IsNotScannedEntryProhibitedBecauseProductIsFullyTracked(productCode);
    }

    #endregion

    #region Signature and receipt

    public string SignersName
    {
        get => GetActionData<string>(SignersNameStateKey);
        set => SetActionData(SignersNameStateKey, value);
    }

    public SignatureData SignatureData
    {
        get => GetActionData<SignatureData>(SignatureDataStateKey);
        set => SetActionData(SignatureDataStateKey, value);
    }

    public bool HasSignature => SignatureData?.HasContent ?? false;

    public bool SignLater => false;

    public SignatureInformation GetSignatureInformation()
    {
        return new SignatureInformation
        {
            Image = HasSignature ? Convert.ToBase64String(SignatureData.Bytes) : null,
            SignersName = SignersName
        };
    }

    public string ReceiptEmail
    {
        get => GetActionData<string>(ReceiptEmailStateKey);
        set => SetActionData(ReceiptEmailStateKey, value);
    }

    public bool IsEmailReceiptEnabled => deviceConfig.AllowEmailingDeliveryReceiptCopies;

    public bool IsEmailReceiptDisabled => !IsEmailReceiptEnabled;

    public DateTime? PrintedDate
    {
        get => GetActionData<DateTime?>(PrintedDateStateKey);
        set => SetActionData(PrintedDateStateKey, value);
    }

    public bool IsThermalReceiptPrintingEnabled => true;

    public bool SupportsHtmlReceipts => false;

    public bool RequiresDeliveryCounter => false;

    public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
    {
        return IoC.Resolve<ThermalCustomerAuditReceiptService>().CreatePrintJobsFor(this, language);
    }

    public string GetTextOnlyReceipt()
    {
        return IoC.Resolve<ThermalCustomerAuditReceiptService>().CreateTextOnlyDocumentFor(this);
    }

    #endregion

    public override EnterAssetsOptions EnterAssetsOptions => new()
    {
        ScanOptions = new AssetsEntryOptions
        {
            EntryMode = AssetEntryMode.IgnoreDirection,
            LookupType = LookupTypes.CustomerAuditOnline,
            ProductSearchType = IsNotScannedEntryAllowedOnAction ? ProductSearchTypes.ActiveProductCodes : ProductSearchTypes.None,
            FetchContainerChildren = true
        }
    };

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await customersService.CreateCustomerAudit(this);
    }
}
