using System.Text.RegularExpressions;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A product code of <see cref="ProductSearchType"/>: "P" and a number give its id, "$" and a name
/// or a plain name give its name. With an empty product code filter in the options, only the full
/// product codes of that empty one match. The product code is stored on the scanned item.
/// </summary>
public class ValidProductCodeSpecification : BaseValidScanSpecification
{
    private static readonly Regex IdPattern = new Regex("^" + PrefixConstants.ProductCodeId + @"(\d+)$");
    private static readonly Regex NamePattern = new Regex("^" + PrefixConstants.ProductCodeName + "(.+)$");

    private readonly IProductCodeRepository productCodeRepository;

    public ValidProductCodeSpecification(IProductCodeRepository productCodeRepository)
    {
        this.productCodeRepository = productCodeRepository;
    }

    public ProductSearchTypes ProductSearchType { get; set; } = ProductSearchTypes.ActiveProductCodes;

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var value = scanned.TagValueOrDefault();
        if (value.DoesNotHaveValue())
        {
            return false;
        }

        var emptyProductCodeId = Options?.EmptyProductCodeIdFilter;
        var idMatch = IdPattern.Match(value);
        if (idMatch.Success && int.TryParse(idMatch.Groups[1].Value, out var id))
        {
            scanned.Item = emptyProductCodeId.HasValue
                ? productCodeRepository.GetByIdForSearchTypeAndEmptyProductCode(id, ProductSearchType, emptyProductCodeId.Value)
                : productCodeRepository.GetByIdForSearchType(id, ProductSearchType);
            if (scanned.Item != null)
            {
                return true;
            }
        }

        var nameMatch = NamePattern.Match(value);
        var name = nameMatch.Success ? nameMatch.Groups[1].Value : value;
        scanned.Item = emptyProductCodeId.HasValue
            ? productCodeRepository.GetByNameForEmptyProductCode(name, ProductSearchType, emptyProductCodeId.Value)
            : productCodeRepository.GetByName(name, ProductSearchType);
        return scanned.Item != null;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.UnknownProductCode;
    }
}
