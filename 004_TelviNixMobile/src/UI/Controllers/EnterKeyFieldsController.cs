using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The key-field step of the key-field actions, shown when the lookup found no asset: the serial
/// number and the key fields that the device config asks of a new asset. Next checks with the
/// server that they identify no other asset.
/// </summary>
public class EnterKeyFieldsController : BaseActionController<IEnterKeyFieldsAdapter, KeyFieldAction, EnterKeyFieldsController>
{
    private readonly DeviceConfig deviceConfig;
    private EnterKeyFieldsComponentController component;

    public EnterKeyFieldsController(IEnterKeyFieldsAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;

        await base.InitializeAsync();

        component = new EnterKeyFieldsComponentController(Adapter.EnterKeyFieldsComponent, Adapter, new EnterKeyFieldOptions
        {
            CanContinue = b => Adapter.CanContinue = b,
            GetKeyFieldValue = Action.GetKeyFieldValue,
            GetSerialNumber = () => Action.CurrentSerialNumber,
            KeyFieldIds = deviceConfig.AddNewKeyFields.ToIntegerList().ToList(),
            SetKeyFieldValue = Action.SetKeyFieldValue,
            SetSerialNumber = serialNumber => Action.CurrentSerialNumber = serialNumber.ScrubAsSerialNumber(),
            ShowSerialNumber = true
        });
        component.Initialize();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        component?.Refresh();
    }

    protected override async Task<bool> ValidateNextAsync() =>
        await base.ValidateNextAsync() && await Action.ProposedSerialNumberAndKeyFieldsAreUnique(this);

    protected override Task HardwareScanReceived(string value, TagType tagType) =>
        component?.HardwareScanReceived(value) ?? Task.CompletedTask;
}
