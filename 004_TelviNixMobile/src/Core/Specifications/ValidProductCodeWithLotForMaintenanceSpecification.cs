using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Hard good and lot number barcodes of maintenance work orders, split by the device's compound
/// pattern for maintenance.
/// </summary>
public class ValidProductCodeWithLotForMaintenanceSpecification : BaseValidProductCodeWithLotSpecification
{
    private readonly IDeviceConfigManager deviceConfigManager;

    public ValidProductCodeWithLotForMaintenanceSpecification(IDeviceConfigManager deviceConfigManager)
    {
        this.deviceConfigManager = deviceConfigManager;
    }

    protected override string CompoundPattern => deviceConfigManager.Current.CompoundProductCodeLotPatternForMaintenance;

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.InvalidHardGoodProductCodeLotNumber;
    }
}
