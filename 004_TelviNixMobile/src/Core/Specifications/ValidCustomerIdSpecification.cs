using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A customer id that matches the holder string patterns. The holder is stored on the scanned
/// item; an unknown customer passes only for deliveries that do not require existing recipients.
/// </summary>
public class ValidCustomerIdSpecification : BaseValidCustomerIdSpecification
{
    private readonly IHolderRepository holderRepository;
    private readonly DeviceConfig deviceConfig;

    public ValidCustomerIdSpecification(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification,
        IDeviceConfigManager deviceConfigManager,
        IHolderRepository holderRepository)
        : base(prefixSpecification, mod43ChecksumSpecification, deviceConfigManager)
    {
        this.holderRepository = holderRepository;
        deviceConfig = deviceConfigManager.Current;
    }

    public bool IsForDelivery { get; set; }

    public override bool IsSatisfiedBy(ScannedItem scannedItem)
    {
        if (!base.IsSatisfiedBy(scannedItem))
        {
            return false;
        }

        scannedItem.Item = holderRepository.GetByHolderStr(scannedItem.TagValueOrDefault());
        return scannedItem.Item != null || (IsForDelivery && !deviceConfig.RequireExistingRecipientsForDeliveries);
    }
}
