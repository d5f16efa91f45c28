using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A tag that is no temporary tag passes; a temporary tag passes only when its type is among the
/// entry's allowed types. The result carries the matched temporary tag type either way.
/// </summary>
public class ValidTemporaryTagForActionSpecification : IValidTemporaryTagForActionSpecification
{
    private readonly ITemporaryTagSpecification temporaryTagSpecification;

    public ValidTemporaryTagForActionSpecification(ITemporaryTagSpecification temporaryTagSpecification)
    {
        this.temporaryTagSpecification = temporaryTagSpecification;
    }

    public string ErrorMessage { get; private set; }

    public ValidationResult IsSatisfiedBy(TemporaryTagEntry item)
    {
        ErrorMessage = null;

        if (temporaryTagSpecification.IsSatisfiedBy(item) is not TemporaryTagValidationResult { TemporaryTagMatched: true } match)
        {
            return TemporaryTagValidationResult.NotTemporaryTag();
        }

        var result = TemporaryTagValidationResult.Matched(match.MatchedTagType.Value);
        if (item.AllowedTypes == null || !item.AllowedTypes.Contains(match.MatchedTagType.Value))
        {
            result.IsValid = false;
            result.ErrorMessage = ErrorMessage = LocalizableStrings.InvalidAssetTagErrorMessage;
        }

        return result;
    }
}
