using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A customer id for a maintenance work order. The holder is stored on the scanned item; an
/// unknown customer passes unless the config requires existing recipients for work orders.
/// </summary>
public class ValidCustomerIdSpecificationForMaintenanceWorkOrder : BaseValidCustomerIdSpecification
{
    private readonly IHolderRepository holderRepository;
    private readonly DeviceConfig deviceConfig;

    public ValidCustomerIdSpecificationForMaintenanceWorkOrder(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification,
        IDeviceConfigManager deviceConfigManager,
        IHolderRepository holderRepository)
        : base(prefixSpecification, mod43ChecksumSpecification, deviceConfigManager)
    {
        this.holderRepository = holderRepository;
        deviceConfig = deviceConfigManager.Current;
    }

    public override bool IsSatisfiedBy(ScannedItem scannedItem)
    {
        if (!base.IsSatisfiedBy(scannedItem))
        {
            return false;
        }

        scannedItem.Item = holderRepository.GetByHolderStr(scannedItem.TagValueOrDefault());
        return scannedItem.Item != null || !deviceConfig.RequireExistingRecipientsForMaintenanceWorkOrders;
    }
}
