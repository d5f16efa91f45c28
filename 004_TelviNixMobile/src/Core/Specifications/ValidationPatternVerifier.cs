using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Matches a value against "||"-separated patterns, each anchored to the whole value. A pattern
/// ending in "!" marks a trailing check character; the "!" is not part of the regex.
/// </summary>
public class ValidationPatternVerifier
{
    private readonly string patterns;

    public ValidationPatternVerifier(string patterns)
    {
        this.patterns = patterns;
    }

    /// <summary>
    /// The configured pattern (as written, with any "!") that the last checked value matched.
    /// </summary>
    public string MatchedPattern { get; private set; }

    public bool IsSatisfiedBy(string value)
    {
        MatchedPattern = null;

        if (patterns.DoesNotHaveValue())
        {
            return true;
        }

        if (value.DoesNotHaveValue())
        {
            return false;
        }

        foreach (var pattern in patterns.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries))
        {
            var regex = pattern.EndsWith("!") ? pattern.Substring(0, pattern.Length - 1) : pattern;
            if (regex.HasValue() && PatternMatching.MatchesAnyPattern(regex, value))
            {
                MatchedPattern = pattern;
                return true;
            }
        }

        return false;
    }
}
