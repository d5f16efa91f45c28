using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// The name of a service product code; the service product code is stored on the scanned item.
/// </summary>
public class ValidServiceProductCodeSpecification : BaseValidScanSpecification
{
    private readonly IServiceProductCodeRepository serviceProductCodeRepository;

    public ValidServiceProductCodeSpecification(IServiceProductCodeRepository serviceProductCodeRepository)
    {
        this.serviceProductCodeRepository = serviceProductCodeRepository;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        scanned.Item = value.DoesNotHaveValue() ? null : serviceProductCodeRepository.GetByName(value);
        return scanned.Item != null;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.UnknownProductCode;
    }
}
