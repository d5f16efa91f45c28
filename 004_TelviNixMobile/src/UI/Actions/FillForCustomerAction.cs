using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Fill action that only ships assets and cannot be signed later.
/// </summary>
public class FillForCustomerAction : BaseDeliveryAction, IShipAction
{
    private readonly DeliveriesService service;
    
    public FillForCustomerAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        service = IoC.Resolve<DeliveriesService>();
    }

    public override EnterAssetsOptions EnterAssetsOptions =>
        new()
        {
            ScanOptions = new AssetsEntryOptions
            {
                AllowSecondaryAddNew = true,
                EntryMode = AssetEntryMode.ShipOnly
            }
        };
    
    public override AssetEntryMode EntryMode => AssetEntryMode.ShipOnly;
    
    /// <summary>
    /// The order, truck and invoice steps all run before the record is created, so the record is
    /// built from the updated order state.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        // if the order was created in the app and doesn't exist on the server,
        // we need to make sure that order is updated with the currently selected truck
        // before we save fill for customer data.
        UpdateTruckOnSave();
        MarkOrderAsDelivered();
        ConsumeInvoiceFromRepository();

        await service.CreateFillForCustomerRecord(this);
    }
    
    public override bool SupportsSignLater => false;

    /// <summary>
    /// Null when no order number has been scanned.
    /// </summary>
    public string ControlStr => this.GetActionData<ScannedItem>(ActionDataType.OrderNumber)?.TagValueOrDefault();
}
