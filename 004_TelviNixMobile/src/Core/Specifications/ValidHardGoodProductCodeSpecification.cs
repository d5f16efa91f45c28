using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// The name of a hard good product code, matched ignoring case; the hard good is stored on the
/// scanned item.
/// </summary>
public class ValidHardGoodProductCodeSpecification : BaseValidScanSpecification
{
    private readonly IHardGoodProductCodeRepository hardGoodProductCodeRepository;

    public ValidHardGoodProductCodeSpecification(IHardGoodProductCodeRepository hardGoodProductCodeRepository)
    {
        this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        scanned.Item = value.DoesNotHaveValue()
            ? null
            : hardGoodProductCodeRepository.SearchHardGoodProductCodes(value).FirstOrDefault(hg => string.Equals(hg.Name, value, StringComparison.OrdinalIgnoreCase));
        return scanned.Item != null;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.UnknownProductCode;
    }
}
