using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Services.Dpy;

/// <summary>
/// The outcome of <see cref="DpyRequestValidator"/>: the fields a remission note still lacks.
/// </summary>
public class ValidationResult
{
    public ValidationResult(IEnumerable<MissingField> missingFields)
    {
        MissingFields = missingFields.ToList();
    }

    public IReadOnlyList<MissingField> MissingFields { get; }

    public bool IsValid => MissingFields.Count == 0;

    /// <summary>
    /// One line per missing field, naming the field and where to supply it.
    /// </summary>
    public string Summary()
    {
        return string.Join(Environment.NewLine, MissingFields.Select(m => LocalizableStrings.DpyMovilMissingFieldX0X1.FormatUsing(m.Field, m.Source)));
    }
}

/// <summary>
/// A field that a remission note lacks, and where the user supplies it.
/// </summary>
public class MissingField
{
    public MissingField(string field, string source)
    {
        Field = field;
        Source = source;
    }

    public string Field { get; }

    public string Source { get; }
}
