/*
 * Drives the details step of a physical inventory. It shows the default location's name and two
 * pick-list rows, audit type and use state, that write the chosen values into the action. Every
 * selection and every refresh reruns Validate, which allows continuing only once both values are
 * set. Before moving on, ValidateNextAsync may ask to clear assets already entered when the
 * selections no longer match the server audit data. A Complete audit also needs matching server
 * data, fetched only when online.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class PhysicalInventoryDetailsController : BaseActionController<IPhysicalInventoryDetailsAdapter, PhysicalInventoryAction, PhysicalInventoryDetailsController>
{
    private readonly INetworkStatusProvider networkStatusProvider;
    private readonly LocationRepository locationRepository;
    private readonly IPreferencesManager preferencesManager;
    private SearchableRowComponentController<PhysicalInventoryAuditTypeDisplay> auditTypeRow;
    private SearchableRowComponentController<InventoryUseState> useStateRow;

    public PhysicalInventoryDetailsController(IPhysicalInventoryDetailsAdapter adapter) : base(adapter)
    {
        // Dependencies come from the IoC container at construction, so they must be registered
        // before this controller is created.
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        locationRepository = IoC.Resolve<LocationRepository>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        // If no Location comes back for the session's default location id, the null-conditional
        // leaves LocationName null instead of throwing.
        Adapter.LocationName = GetLocationName()?.Name;
        InitializeAuditTypeRow();
        InitializeUseStateRow();
    }

    private void InitializeAuditTypeRow()
    {
        // SelectedAction runs AuditTypeSelected whenever the user picks an item from the fixed
        // list shown by this row.
        var searchableRowConfig = new SearchableRowConfig<PhysicalInventoryAuditTypeDisplay> { SelectedAction = AuditTypeSelected };
        var searchOptions = new SearchOptions
        {
            SearchType = SearchType.CustomList,
            SearchPlaceholder = LocalizableStrings.ViewTitleSelectAuditType,
            Items = PhysicalInventoryAuditTypeDisplay.AllItems(),
            Label = LocalizableStrings.LabelAuditType,
            HideSearch = true
        };

        auditTypeRow = new(Adapter.AuditTypeRow, Adapter, searchOptions, searchableRowConfig);
        auditTypeRow.Initialize();
        // Shows the display name of the action's current audit type. If no display item matches
        // that value, DisplayText becomes null.
        auditTypeRow.DisplayText = GetNameFor(Action.PhysicalInventoryAuditType);
    }

    private void AuditTypeSelected(PhysicalInventoryAuditTypeDisplay item, bool isUnknownItem)
    {
        // Only the enum value is stored, not the display wrapper. After each change, Validate
        // updates CanContinue and SaveCrashRecovery is called.
        Action.PhysicalInventoryAuditType = item.AuditType;
        Validate();
        SaveCrashRecovery();
    }

    private string GetNameFor(PhysicalInventoryAuditType auditType)
    {
        // The items are cast to PhysicalInventoryAuditTypeDisplay and matched on AuditType. The
        // first match's display name is returned, or null when none matches.
        return PhysicalInventoryAuditTypeDisplay
               .AllItems()
               .Cast<PhysicalInventoryAuditTypeDisplay>()
               .FirstOrDefault(i => i.AuditType == auditType)?
               .ItemDisplayName;
    }

    private void InitializeUseStateRow()
    {
        var searchableRowConfig = new SearchableRowConfig<InventoryUseState> { SelectedAction = UseStateSelected };
        var searchOptions = new SearchOptions
        {
            SearchType = SearchType.CustomList,
            SearchPlaceholder = LocalizableStrings.ViewTitleSelectStatus,
            Items = InventoryUseState.AllItems(),
            Label = LocalizableStrings.LabelStatus,
            HideSearch = true
        };

        useStateRow = new(Adapter.UseStateRow, Adapter, searchOptions, searchableRowConfig);
        useStateRow.Initialize();
        // Unlike the audit type, the use state object itself is kept on the action, so an unset
        // state leaves DisplayText null.
        useStateRow.DisplayText = Action.InventoryUseState?.ItemDisplayName;
    }

    private void UseStateSelected(InventoryUseState item, bool isUnknownItem)
    {
        Action.InventoryUseState = item;
        Validate();
        SaveCrashRecovery();
    }

    private Location GetLocationName()
    {
        return locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId);
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        Validate();
    }

    private void Validate()
    {
        // For example, audit type Complete with no use state gives false, and a chosen state with
        // audit type Unknown also gives false.
        var isValid = Action.PhysicalInventoryAuditType != PhysicalInventoryAuditType.Unknown && Action.InventoryUseState != null;
        Adapter.CanContinue = isValid;
    }

    protected override async Task<bool> ValidateNextAsync()
    {
        await base.ValidateNextAsync();

        // If assets were already entered and the selections no longer match the server audit data,
        // the user must agree to remove them. Declining keeps the user on this step.
        if (Action.Assets.Any() && !Action.AuditDataFromServerMatchesSelections())
        {
            var confirmAction = await Adapter.ConfirmAsync(LocalizableStrings.ClearAssetsTitle, LocalizableStrings.PhysicalInventoryChangedDataRequiresAssetsCleared, LocalizableStrings.ContinueAndRemove, LocalizableStrings.Cancel);
            if (confirmAction)
            {
                Action.ClearAssets();
            }
            else
                return false;
        }

        // Only a Complete audit needs server audit data. Every other type may continue at this
        // point.
        if (Action.PhysicalInventoryAuditType != PhysicalInventoryAuditType.Complete)
            return true;

        // When the data already matches the selections, no fetch is needed, so this path succeeds
        // even offline.
        if (Action.AuditDataFromServerMatchesSelections())
            return true;

        // Retrieval needs a connection. While offline, the step is blocked with an error instead
        // of attempting the fetch.
        if (networkStatusProvider.IsOffline)
        {
            await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkConnectionRequiredToRetrieveAuditData, LocalizableStrings.CannotStartAudit);
            return false;
        }

        // The action fetches the audit info itself and is given the adapter. Its result alone
        // decides whether the step advances.
        if (await Action.TryRetrieveInitialAuditInfo(Adapter))
            return true;

        return false;
    }
}
