/*
 * Drives a secondary workflow screen for editing a maintenance service item. It reads options from
 * the workflow data and hands them to a component controller that owns the edit state, then gates
 * Next on that component's result. Barcode hardware scans are forwarded to the component, and RFID
 * scans are refused. Continue is allowed when no assets are present, and is otherwise blocked only
 * when a resolution code is missing and device config marks it required. Moving on with notes or a
 * code but no assets first asks the user to confirm discarding them.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class EditMaintenanceServiceItemController : BaseSecondaryWorkflowController<IEditMaintenanceServiceItemAdapter, EditMaintenanceServiceItemController>
{
    private EditMaintenanceServiceItemComponentController componentController;
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

    public EditMaintenanceServiceItemController( IEditMaintenanceServiceItemAdapter adapter ) : base( adapter ) { }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleEditMaintenanceServiceItem;
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Always;
        Adapter.AcceptRfidScans = RfidScanAcceptance.Never;

        // Falls back to default options when the workflow carries none, so the component always
        // gets a non-null options object.
        var options = Workflow.GetData<EditMaintenanceServiceItemOptions>( Workflow.WorkflowOptionsKey ) ?? new EditMaintenanceServiceItemOptions();

        // OnAssetsUpdated recomputes CanContinue each time the component reports a change to its
        // asset list.
        componentController = new( Adapter.EditMaintenanceServiceItemComponent, Adapter ) 
        {
            OnAssetsUpdated = SetCanContinue
        };
        componentController.Initialize( options );
    }

    protected override async Task HardwareScanReceived( string value, TagType tagType ) => await componentController.OnHardwareScan( value, tagType );

    protected override bool ValidateNext()
    {
        SetCanContinue();

        return Adapter.CanContinue;
    }

    /// <summary>
    /// Example: one asset, no resolution code and a Required config gives false; the same result
    /// with any other config setting gives true.
    /// </summary>
    private void SetCanContinue()
    {
        var result = componentController.Result;

        if( result.Assets.None() )
        {
            Adapter.CanContinue = true;
        }
        else if( result.Assets.Any() && result.ResolutionCode == null && deviceConfig.ResolutionCodeIsRequired() )
        {
            Adapter.CanContinue = false;
        }
        else
        {
            Adapter.CanContinue = true;
        }

    }

    protected override async Task<bool> ValidateNextAsync() 
    {
        var result = componentController.Result;

        if( result.Assets.None() && ( result.Notes.HasValue() || result.ResolutionCode != null ) )
        {
            return await Adapter.ConfirmAsync( LocalizableStrings.DiscardServiceItemTitle, LocalizableStrings.DiscardServiceItemMessage, LocalizableStrings.DiscardServiceItem, LocalizableStrings.Cancel );
        }

        return true;
    }

    protected override object GetResult() => componentController.Result;

    protected override Task RefreshAsync()
    {
        SetCanContinue();

        return base.RefreshAsync();
    }
}
