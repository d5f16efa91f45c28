using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// First step of standard maintenance where the device config enables maintenance at the customer:
/// in house (at the session's location) or at a customer, who is chosen from the search row or
/// scanned. Continuing needs the type, and at the customer the customer.
/// </summary>
public class SelectMaintenanceTypeController : BaseActionController<ISelectMaintenanceTypeAdapter, StandardMaintenanceAction, SelectMaintenanceTypeController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly LocationRepository locationRepository;
    private MaintenanceActionDecorator decorator;
    private SearchableRowComponentController<Holder> customerSearchRow;

    public SelectMaintenanceTypeController(ISelectMaintenanceTypeAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        locationRepository = IoC.Resolve<LocationRepository>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Never;
        await base.InitializeAsync();
        decorator = new MaintenanceActionDecorator(Action);

        Adapter.MaintenanceActions = new[]
        {
            (MaintenanceActionType.InHouse, LocalizableStrings.LabelLocation),
            (MaintenanceActionType.AtCustomer, LocalizableStrings.LabelCustomer)
        };
        Adapter.OnMaintenanceActionSelected = MaintenanceActionSelected;
        Adapter.ScanCustomer = ScanCustomer;

        customerSearchRow = new SearchableRowComponentController<Holder>(Adapter.CustomerSearch, Adapter, SearchOptions.HoldersForMaintenanceWorkOrder, new SearchableRowConfig<Holder>
        {
            SelectedAction = HolderSelected
        });
        customerSearchRow.Initialize();
        customerSearchRow.DisplayText = decorator.Holder?.DisplayName;

        Adapter.SelectedMaintenanceAction = decorator.MaintenanceType;
        Update();
    }

    private Task MaintenanceActionSelected(MaintenanceActionType maintenanceType)
    {
        decorator.MaintenanceType = maintenanceType;

        // In house the assets are serviced at the session's location; at the customer the record
        // names the customer instead.
        decorator.Location = maintenanceType == MaintenanceActionType.InHouse
            ? locationRepository.GetLocation(AuthenticationSession.DefaultLocationTId)
            : null;
        SaveCrashRecovery();
        Update();
        return Task.CompletedTask;
    }

    private void HolderSelected(Holder holder, bool keyedIn)
    {
        decorator.Holder = holder;
        decorator.KeyedInHolder = keyedIn;
        customerSearchRow.DisplayText = holder?.DisplayName;
        SaveCrashRecovery();
        Update();
    }

    private async Task ScanCustomer()
    {
        var scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanCustomer,
            ItemTypes = [ScanItemType.CustomerIdForMaintenance],
            NotifyUserOnSuccess = false
        });

        if (scannedItems.FirstOrDefault()?.Item is Holder holder)
        {
            HolderSelected(holder, false);
        }
    }

    private void Update()
    {
        var atCustomer = decorator.MaintenanceType == MaintenanceActionType.AtCustomer;
        Adapter.CustomerVisible = atCustomer;
        Adapter.WarningMessage = atCustomer && decorator.Holder == null ? LocalizableStrings.SelectCustomer : null;
        Adapter.CanContinue = decorator.MaintenanceType == MaintenanceActionType.InHouse || (atCustomer && decorator.Holder != null);
    }
}
