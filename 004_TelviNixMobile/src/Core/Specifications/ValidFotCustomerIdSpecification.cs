using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A customer id for the FOT actions: the holder must exist and is stored on the scanned
/// item.
/// </summary>
public class ValidFotCustomerIdSpecification : BaseValidCustomerIdSpecification
{
    private readonly IHolderRepository holderRepository;

    public ValidFotCustomerIdSpecification(PrefixValidationSpecification prefixSpecification,
        Mod43ChecksumSpecification mod43ChecksumSpecification,
        IDeviceConfigManager deviceConfigManager,
        IHolderRepository holderRepository)
        : base(prefixSpecification, mod43ChecksumSpecification, deviceConfigManager)
    {
        this.holderRepository = holderRepository;
    }

    public override bool IsSatisfiedBy(ScannedItem scannedItem)
    {
        if (!base.IsSatisfiedBy(scannedItem))
        {
            return false;
        }

        scannedItem.Item = holderRepository.GetByHolderStr(scannedItem.TagValueOrDefault());
        return scannedItem.Item != null;
    }
}
