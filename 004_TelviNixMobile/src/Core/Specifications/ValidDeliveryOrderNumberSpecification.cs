using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// The order number of a delivery, checked against the control string patterns.
/// </summary>
public class ValidDeliveryOrderNumberSpecification : BaseOrderNumberSpecification
{
    public ValidDeliveryOrderNumberSpecification(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification, IDeviceConfigManager deviceConfigManager)
        : base(prefixSpecification, mod43ChecksumSpecification, deviceConfigManager)
    {
    }
}
