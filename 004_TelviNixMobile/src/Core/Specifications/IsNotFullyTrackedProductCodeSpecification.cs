/*
 * Refuses a product code that belongs to a fully tracked asset family, unless the current location
 * is on that family's bypass list. Families come from the asset family repository, and bypass
 * entries come from custom info rows of type id 371 keyed by family id.
 */
using System.Linq;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsNotFullyTrackedProductCodeSpecification
{
    private const int FullyTrackedLocationBypassTypeId = 371;

    private readonly IAssetFamilyRepository assetFamilyRepository;
    private readonly ICustomInfoRepository customInfoRepository;

    public IsNotFullyTrackedProductCodeSpecification()
    {
        assetFamilyRepository = IoC.Resolve<IAssetFamilyRepository>();
        customInfoRepository = IoC.Resolve<ICustomInfoRepository>();
    }

    public ValidationResult IsSatisfiedBy(ProductCode productCode, int? currentLocationId = null)
    {
        // Only the first fully tracked family found is checked; with none, the product code
        // passes.
        var fullyTrackedAssetFamily =
            assetFamilyRepository.GetByProductCode(productCode).FirstOrDefault(af => af.IsFullyTracked);
        if (fullyTrackedAssetFamily == null)
        {
            return ValidationResult.Valid();
        }

        // Without a location id no bypass is possible, so a fully tracked product code fails.
        // Example: family 7 with bypass rows whose integer values are 12 and 30 passes location 30
        // and fails location 15.
        if (currentLocationId.HasValue && IsLocationBypassed(fullyTrackedAssetFamily.Id, currentLocationId.Value))
        {
            return ValidationResult.Valid();
        }

        return ValidationResult.Invalid(ProductX0PartOfX1ThatIsFullyTracked.FormatUsing(productCode.Name,
            fullyTrackedAssetFamily.Name));
    }

    private bool IsLocationBypassed(int assetFamilyId, int locationId)
    {
        return customInfoRepository.GetByItemIdAndTypeId(assetFamilyId, FullyTrackedLocationBypassTypeId)
            .Any(ci => ci.IntegerValue == locationId);
    }
}
