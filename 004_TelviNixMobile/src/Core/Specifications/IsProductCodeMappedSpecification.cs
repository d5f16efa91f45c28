/*
 * Fails a product code that the product code repository cannot find by id, or whose stored asset
 * type id equals NotMappedAssetTypeId.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsProductCodeMappedSpecification
{
    private const int NotMappedAssetTypeId = 5000000;

    private readonly ProductCodeRepository productCodeRepository;

    public IsProductCodeMappedSpecification()
    {
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
    }

    public ValidationResult IsSatisfiedBy(ProductCode productCode)
    {
        // The mapping test reads the stored record fetched by id, while the error message uses the
        // name on the passed object.
        var productCodeFromDatabase = productCodeRepository.Get(productCode.Id);
        if (productCodeFromDatabase == null || productCodeFromDatabase.AssetTypeId == NotMappedAssetTypeId)
        {
            return ValidationResult.Invalid(ProductX0IsUnmapped.FormatUsing(productCode.Name));
        }

        return ValidationResult.Valid();
    }
}
