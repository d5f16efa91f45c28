using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Product code and lot number barcodes split by the device's compound product code lot pattern.
/// </summary>
public class ValidProductCodeWithLotSpecification : BaseValidProductCodeWithLotSpecification
{
    private readonly IDeviceConfigManager deviceConfigManager;

    public ValidProductCodeWithLotSpecification(IDeviceConfigManager deviceConfigManager)
    {
        this.deviceConfigManager = deviceConfigManager;
    }

    protected override string CompoundPattern => deviceConfigManager.Current.CompoundProductCodeLotPattern;
}
