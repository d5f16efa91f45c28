/*
 * Drives an asset-entry screen. Initialization sets which barcode and RFID scans the adapter
 * accepts, runs the base initialization, then builds a component controller wired to this
 * controller's removal, addition, refresh and transfer hooks. Refresh shows only the configured
 * rows that have a value for the action and updates whether the user may continue. Hardware scans
 * go through the component controller and are followed by a refresh.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

public class BaseEnterAssetsController<TActionAdapter, TAction, T> : BaseActionController<TActionAdapter, TAction, T>
    where TActionAdapter : class, IBaseEnterAssetsAdapter
    where TAction : class, IEnterAssetsAction
    where T : BaseActionController<TActionAdapter, TAction, T>
{
    private readonly IPreferencesManager preferencesManager;
    private EnterAssetsComponentController? componentController;

    public BaseEnterAssetsController(TActionAdapter adapter) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        // If any link in the options chain is null or the override is unset, RFID acceptance falls
        // back to MultipleScan.
        Adapter.AcceptRfidScans = Action.EnterAssetsOptions?.ScanOptions?.AssetEntryProcessor?.AcceptRfidScansOverride 
                                  ?? RfidScanAcceptance.MultipleScan;
        
        await base.InitializeAsync();
        
        // The component controller exists only after base initialization completes, so
        // RefreshAsync guards it with ?. while HardwareScanReceived assumes it is already set.
        componentController = new EnterAssetsComponentController(Adapter.EnterAssetsComponent, 
                                                                 Adapter, Action, this)
        {
            AfterAssetRemoved = AfterAssetRemoved,
            AfterAssetsAdded = AfterAssetsAdded,
            OnRefresh = Refresh,
            Transfer = Next
        };
        
        if (Action is ICustomizeEnteredItems customizeEnteredItems)
            Adapter.EnterAssetsComponent.EnteredItemFormatter = customizeEnteredItems.EnteredItemFormatter;
        
        Refresh();
        
        // The scan screen opens automatically only when no hardware scanner is preferred, it has
        // not yet been shown for this action, and the action holds no assets.
        if (preferencesManager.PrefersHardwareScanner
            || Action.ScanScreenShown
            || (Action.Assets != null && !Action.Assets.None()))
            return;

        // The flag is set before awaiting Scan, so initializing again for the same action will not
        // reopen the scan screen.
        Action.ScanScreenShown = true;
        await componentController.Scan();
    }

    protected virtual void AfterAssetRemoved()
    {
    }
    
    protected virtual void AfterAssetsAdded()
    {
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        componentController?.Refresh();
    }

    protected virtual void Refresh()
    {
        var enterAssetRows = Action?.EnterAssetsOptions?.Rows ?? Enumerable.Empty<IValueRow>();
        Adapter.Rows = enterAssetRows.Where(r => r.HasValueFor(Action!));
        var action = Action as IEnterAssetsAction;
        // With no action present, continuing is disabled.
        Adapter.CanContinue = action?.CanContinueFromEnterAssets ?? false;
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await componentController!.OnHardwareScan(value, tagType);
        Refresh();
    }
}
